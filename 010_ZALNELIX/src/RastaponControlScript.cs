/*
 * Unity view that links a RastaponControl binding element to a RastabladeController loaded from
 * Resources. OnSetupView replaces any previous controller, initializes it with the element and the
 * Raise callback, and fits it to ActualSize. It then replays any commands that arrived before the
 * controller existed. Command routes named commands to controller methods. For column and sub-fact
 * toggles it also raises the element's first configured event, carrying the new selection as a
 * parameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;
using Assets.Platform.Scripts.Core;

public class RastaponControlScript : ControlElementView<RastaponControl> 
{

	RastabladeController mControl;
    List<Command> mCommands;

    #region implemented abstract members of ControlElementView

    protected override void OnSetupView (RastaponControl bindingElement)
	{
		// Destroys the previous controller, so repeated setups do not stack controllers.
		if(mControl != null)
			Destroy(mControl.gameObject);
		GameObject control = (GameObject)Instantiate(Resources.Load<GameObject>("RastabladeController"));
		control.SetParent(gameObject, true);
		mControl = control.GetComponent<RastabladeController>();
        mControl.Init(bindingElement, Raise);
        control.AlignToBounds(new Bounds(ActualSize * 0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
        // Converts the view height into controller-local units; for example, ActualSize.y 2 with
        // local y scale 0.5 gives 4.
        mControl.UpdateHeight(ActualSize.y / control.transform.localScale.y);
        // Queued commands run once in arrival order, then are cleared.
        if (mCommands != null)
        {
            foreach (var c in mCommands)
            {
                Command(c);
            }
            mCommands.Clear();
        }
	}

	void Raise(evvoLin.Platform.Entity.Event e, Param p)
	{
		// A missing event is ignored; when one is present, any earlier parameter with the same key
		// is removed so it carries one value per key.
		if (e != null)
		{
			e.Params = e.Params ?? new List<Param>();
			e.Params.RemoveAll(c => c.Key == p.Key);
			e.Params.Add(p);
			Raise(e);
		}
	}

	public override void Command (Command command)
    {
        // The base handling runs even when the command is only queued.
        base.Command(command);

        // Commands are buffered until OnSetupView creates the controller.
        if (mControl == null)
        {
            if (mCommands == null)
            {
                mCommands = new List<Command>();
            }
            mCommands.Add(command);
            return;
        }
        switch (command.Name)
        {
            // Accepted but does nothing here.
            case @"showdetails": break;

            case @"togglefact":
                {
                    string selected = command.GetParamValue(Element.FactIDKey);
                    mControl.SelectFact(selected);
                }
                break;
            case @"togglecolumn":
                {
                    string lpu = command.GetParamValue(Element.ColumnIDKey);
                    mControl.SelectLpu(lpu);
                    Raise(Element.ColumnsChanged.FirstOrDefault(), new Param { Key = Element.ColumnsChangedKey, Value = mControl.GetSelectedColumns() });
                }
                break;
            case @"togglesubfact":
                {
                    string subfactID = command.GetParamValue(Element.SubFactIDKey);
                    // Toggles by writing the inverse of the current checker state.
                    mControl.SetActiveSubfact(subfactID, !mControl.GetSubfactState(subfactID));
                    List<string> subFacts = mControl.GetSelectedSubfactKeys();
                    evvoLin.Platform.Entity.Event chechedEvent = Element.ChecksChanged.FirstOrDefault();
                    // Selected sub-fact keys are sent joined by commas, for example "a,b".
                    Raise(chechedEvent, new Param { Key = Element.ChecksChangedKey, Value = string.Join(@",", subFacts.ToArray()) });
                }
                break;
            case @"sortsubfact":
                {
                    string subfactID = command.GetParamValue(Element.SubFactIDKey);
                    mControl.Sort(subfactID);
                }
                break;
            case @"selectfacts":
                    string facts = command.GetParamValue(Element.SelectedFactsKey);
                    // Without the parameter the selection stays as it is. Otherwise everything is
                    // cleared and each listed ID is toggled, so a repeated ID is toggled twice.
                    if (facts != null)
                    {
                        mControl.DeselectAll();
                        facts.Split(',').ForEach(factID => mControl.Toggle(factID));
                    }
                break;
            case @"selectcell":
                {
                    string factID =  command.GetParamValue(Element.FactIDKey);
                    string lpuID = command.GetParamValue(Element.ColumnIDKey);
                    mControl.SelectItem(factID, lpuID);
                    break;
                }
            case @"sortfactvisiblepartmaxtomin":
                {
                    string factID = command.GetParamValue(Element.FactIDKey);
                    // Per the command names, false sorts maximum to minimum and true minimum to
                    // maximum.
                    mControl.SortByVisibleFactParts(factID, false);
                    break;
                }
            case @"sortfactvisiblepartmintomax":
                {
                    string factID = command.GetParamValue(Element.FactIDKey);
                    mControl.SortByVisibleFactParts(factID, true);
                    break;
                }
        }
    }

    #endregion
}
