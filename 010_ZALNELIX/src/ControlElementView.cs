/*
 * Base view for control elements: it turns command names into visibility and help-mode changes,
 * raises the element's help events when a help zone is clicked, and runs named animations. Setting
 * HelpModeEnabled calls the overridable HelpStateChanged hook. HighliteHelpZone is the other
 * overridable hook, and both do nothing here.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using iTweenNS;
using UnityEngine;

/// <summary>
/// Базовый класс для компонентов, которые представляют реальные контролы в приложении. Содержит базовые для всех механизмы 
/// выполнения команд, отображение компонентов с учетом интерфейса, поведение компонента в отношениии справки. 
/// </summary>
/// <typeparam name="TBindingElement">Модель элемента, которую представляет этот контрол</typeparam>
public abstract class ControlElementView<TBindingElement> : ElementView<TBindingElement>, IControlView
        where TBindingElement : Control, IElement
{
    protected const string StrShow = "show";
	protected const string StrHide = "hide";

	protected ControlElementView() { }

    private bool mHelpModeEnabled;
    public bool HelpModeEnabled
    {
        get
        {
            return mHelpModeEnabled;
        }
        set
        {
            // The hook runs only on a real change, so assigning the same value again calls
            // HelpStateChanged only once.
            if (mHelpModeEnabled != value)
            {
                mHelpModeEnabled = value;
                HelpStateChanged(mHelpModeEnabled);
            }
        }
    }
    
    public virtual bool Visible {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }    
    
    /// <summary> Командное поведение. </summary>
    public virtual void Command(Command command)
    {
        switch (command.Name)
        {
            // Hide and show set the inherited Visibility property, not the Visible property
            // declared in this class.
            case StrHide:
                Visibility = false;
                break;
            case StrShow:
                Visibility = true;
                break;
            case "showContextHelp":
                HelpModeEnabled = true;
                break;
            case "hideContextHelp":
                HelpModeEnabled = false;
                break;
            case "selectContextHelpZone":
                    // If the command has no ZoneId parameter, the hook receives null.
                    var p = command.Params.FirstOrDefault(p1 => p1.Key == "ZoneId");
                    HighliteHelpZone(p != null ? p.Value : null);
                break;
            // Unknown command names are ignored.
            default:
                break;
        }
    }


    protected virtual void HelpStateChanged(bool helpIsOn)
    {   
    }

    /// <summary>
    /// Выделение области справки
    /// </summary>
    protected virtual void HighliteHelpZone(string id)
    {       
    }

    public void RaiseHelpZoneClick(string name)
    {
        // Every help event with a matching Name is raised, in list order; if nothing matches,
        // nothing is raised.
        var helpEvent = Element.HelpEvents.Where(e => e.Name == name);

        foreach (var nameEventPair in helpEvent)
        {
            Raise(nameEventPair.Event);
        }
    }

	/// <summary>
	/// Animate element
	/// </summary>
	public virtual void Animate( Animate animate )
	{
		switch( animate.Name )
		{
			case "Slide":
				var time = 1f;
				// The axis is always "x" or "y": any Axis value other than "horizontal", including
				// a missing one, slides along y.
				var axis = animate.GetParamValue( "Axis", null ) == "horizontal" ? "x" : "y";
				var value = animate.GetParamValue( "Point", null ).PercentToOne() * ( axis == "x" ? ActualSize.x : axis == "y" ? ActualSize.y : ActualSize.z );
				// Moves in local space over one second with sine ease-in-out; the tween is named
				// "Slide".
				iTween.MoveTo( gameObject, iTween.Hash( "name", "Slide", axis, value, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", time ) );
				break;
			case "ScaleIn":
			// These names only toggle activation, with no tween: ScaleIn and SlideRight
			// deactivate, ScaleOut and SlideLeft activate.
			case "SlideRight":
				gameObject.SetActive( false );
				break;
			case "ScaleOut":
			case "SlideLeft":
				gameObject.SetActive( true );
				break;
			default:
				break;
		}
	}	
}
