/*
 * Connects a message box control element to the shared MessageBox instance. A show command marks
 * this control as the showing one and passes the element's title, text, type, background, critical
 * flag and which button types it defines. Clicks return through a static event that each instance
 * joins once during setup and leaves on destruction, and the static field picks which instance
 * reacts.
 */
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;

public class MessageBoxControlScript : ControlElementView<MessageBoxControl>
{
    private string mText = string.Empty;
    private bool mSubscribed;
    /// <summary>
    /// Shared by all instances: the last control to show the box, cleared once its click is handled
    /// so later clicks are ignored.
    /// </summary>
    private static MessageBoxControlScript sShownBy;

    private MessageButton GetButton(MessageBoxButtonType type)
    {
        if (Element.MessageButton == null)
            return null;

        // Returns the first button of that type, or null; callers only test for null.
        return Element.MessageButton.Where(c => c.Type == type).FirstOrDefault();
    }

    void OnDestroy()
    {
        Unsubscribe();
    }

    protected override void OnSetupView(MessageBoxControl bindingElement)
    {
        if (!mSubscribed)
        {
            Subscribe();
            // The flag stops a repeated setup from subscribing twice, which would raise events
            // twice per click.
            mSubscribed = true;
        }

        // Setup overwrites any text set by changetext; that text is only used by the next show.
        mText = Element.Message;
    }

    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case StrShow:
                sShownBy = this;
                MessageBox.Instance.Show(
                    Element.Title,
                    mText.Replace("\\n","\n"),
                    Element.Type,
                    Element.ActiveBackground,
                    GetButton(MessageBoxButtonType.Cancel) != null,
                    GetButton(MessageBoxButtonType.Ok) != null,
                    GetButton(MessageBoxButtonType.Yes) != null,
                    GetButton(MessageBoxButtonType.Continue) != null,
                    GetButton(MessageBoxButtonType.No) != null,
                    GetButton(MessageBoxButtonType.Retry) != null,
					Element.IsCritical);
                break;
            case "close":
                MessageBox.Instance.Hide();
                break;
            case "changetext":
                mText = command.GetParamValue("text");
                break;
            default:
                base.Command(command);
                break;
        }
    }

    private void Subscribe()
    {
        MessageBox.OnButtonClicked += ProceedClick;
    }

    private void Unsubscribe()
    {
        MessageBox.OnButtonClicked -= ProceedClick;
    }

    /// <summary>
    /// Only the control that showed the box handles its click, once: each of its buttons whose type
    /// matches raises its event.
    /// </summary>
    private void ProceedClick(MessageBoxButtonType type)
    {
        if (sShownBy != this || Element.MessageButton == null)
            return;
        sShownBy = null;

        foreach (var button in Element.MessageButton)
        {
            if (button.Type == type)
                Raise(button.Event);
        }
    }
}
