/*
 * Hosts a two-sided column graph whose root flips about the x axis between a front and a back
 * side. Setup hands the control element to both sides, records the mode keys for which the rotate
 * button is disabled, and aligns the root to the control's bottom centre. A child scroll panel,
 * found after children are created, is measured and arranged with the back side's scroll size and
 * position, then reparented onto the back. Commands select a column, switch mode or flip sides,
 * and Update advances the flip animation each frame.
 */
using Assets.Platform.Scripts;
using Assets.Platform.Scripts.Animation;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TableColumnGraphControlScript : ControlElementView<TableColumnGraphControl>
{
    [SerializeField]
    private GameObject mRoot;

    [SerializeField]
    private TableColumnGraphFront mGraphFront;

    [SerializeField]
    private TableColumnGraphBack mGraphBack;

    private GridScrollPanelControlScript mScrollPanel;
    private TableColumnSide mCurrentSide;
    private AnimatedVector3 mAngle;
    private List<string> mDisableButtonModeKeys = new List<string>();

    /// <summary>
    /// Exact, case-sensitive string match against the keys collected in OnSetupView.
    /// </summary>
    public bool DisableButtonModeKey(string mode)
    {
        return mDisableButtonModeKeys.Exists(x => x == mode);
    }

    void Awake()
    {
        mAngle = new AnimatedVector3(() => mRoot.transform.localRotation.eulerAngles,
                                                      (v) =>
                                                      {
                                                          mRoot.transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
                                                      });
    }
    
    protected override void OnSetupView(TableColumnGraphControl element)
    {
        // Keys are appended rather than replaced, so repeated setups accumulate entries.
        foreach (var k in element.DisableRotateButtonModeKey)
        {
            mDisableButtonModeKeys.Add(k.Key);
        }

        mGraphFront.SetData(element, this);
        mGraphBack.SetData(element, this);

        // The scroll panel is inactive while mRoot is aligned and is reactivated afterwards; it
        // stays null until OnAfterChildren has found it.
        if (mScrollPanel != null)
        {
            mScrollPanel.gameObject.SetActive(false);   
        }

        // Bounds centred at half the actual size, with full-size extent, span from the origin to
        // ActualSize; mRoot is centred in x and z and aligned to the bottom in y.
        ExtensionHelpers.AlignToBounds(mRoot, new Bounds(ActualSize / 2f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);

        if (mScrollPanel != null)
        {
            mScrollPanel.gameObject.SetActive(true);   
        }
    }

    protected override void OnAfterChildren()
    {
        base.OnAfterChildren();
        mScrollPanel = Children.OfType<GridScrollPanelControlScript>().FirstOrDefault();
    }

    protected override void MeasureOverride(Vector3 availableSize)
    {
        if (mScrollPanel != null)
        {
            mScrollPanel.Measure(mGraphBack.ScrollSize);
        }
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        if (mScrollPanel != null)
        {
            mScrollPanel.Arrange(mGraphBack.ScrollPosition, mGraphBack.ScrollSize);
            // Reparented under the back side keeping its world position, then turned 180 degrees
            // about x so it faces outward when the root is flipped to the back.
            mScrollPanel.gameObject.SetParent(mGraphBack.gameObject, true);
            mScrollPanel.transform.localRotation = Quaternion.Euler(180, 0, 0);
        }
    }

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        base.Command(command);

        // After the base class has handled the command, Enum.Parse throws for any name that is not
        // a TableColumnGraphCommand member.
        switch ((TableColumnGraphCommand)Enum.Parse(typeof(TableColumnGraphCommand), command.Name))
        {
            case TableColumnGraphCommand.SelectColumn:
                var value = command.GetParamValue(Element.SelectParamKey, null);
                mGraphFront.SelectColumn(value);
                break;

            case TableColumnGraphCommand.ChangeModeParamSwitch:
                var paramMode = command.GetParamValue(Element.ModeParamKey, null);
                // The two mode commands differ only in the final flag passed to ChangeMode; both
                // disable the rotate button when the mode is among the collected keys.
                mGraphFront.ChangeMode(paramMode, mDisableButtonModeKeys.Exists(x => x == paramMode), false);
                break;

            case TableColumnGraphCommand.ChangeModeCommandSwitch:
                var commandMode = command.GetParamValue(Element.ModeParamKey, null);
                mGraphFront.ChangeMode(commandMode, mDisableButtonModeKeys.Exists(x => x == commandMode), true);
                break;

            case TableColumnGraphCommand.ChangeSide:
                var side = command.GetParamValue(Element.SideParamKey, null);
                var requestedSide = (TableColumnSide)Enum.Parse(typeof(TableColumnSide), side);

                // Front maps to 0 and back to 180 degrees about x, e.g. Front to Back animates 0
                // to 180, and a request for the current side animates between equal angles; the
                // grid is realigned when the flip finishes.
                var end = new Vector3(180, 0, 0);
                var start = new Vector3(0, 0, 0);

                mAngle.StartFromToAnimation(
                    this.mCurrentSide == TableColumnSide.Front ? start : end,
                    requestedSide == TableColumnSide.Front ? start : end);
                mAngle.OnFinish = () =>
                {
                    mScrollPanel.AlignToGrid();
                };
                mCurrentSide = requestedSide;
                break;
        }
    }

    void Update()
    {
        mAngle.Update();
    }
}
