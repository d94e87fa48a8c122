/*
 * Connects a RastagunControl binding to a RastagunController prefab that it creates as a child.
 * Named commands are turned into controller calls, and selection changes are raised back as events
 * whose parameter is a comma-joined ID list. Commands that arrive before OnSetupView has created
 * the controller are queued, then replayed in order once setup finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;
using Event = evvoLin.Platform.Entity.Event;

public class RastagunControlScript : ControlElementView<RastagunControl>
{
    private RastagunController mControl;
    /// <summary>
    /// Holds commands received while no controller exists; OnSetupView empties it.
    /// </summary>
    private List<Command> mCommands;

    protected override void OnSetupView(RastagunControl bindingElement)
    {
        // A repeated setup replaces the previous controller instead of stacking a second one.
        if (mControl != null)
            Destroy(mControl.gameObject);

        var control = (GameObject)Instantiate(Resources.Load<GameObject>("RastagunController"));
        control.SetParent(gameObject, true);
        mControl = control.GetComponent<RastagunController>();
        mControl.Init(bindingElement, Raise);
        // Centres the controller horizontally within the view's ActualSize box and aligns it to
        // the bottom.
        ExtensionHelpers.AlignToBounds(control,
            new Bounds(ActualSize * 0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);

        // The controller now exists, so the replayed commands run instead of being queued again.
        if (mCommands != null)
        {
            foreach (var item in mCommands)
            {
                Command(item);
            }

            mCommands.Clear();
        }
    }

    private void Raise(Event e, Param p)
    {
        // Null events are dropped, which covers the FirstOrDefault calls below when no event is
        // configured.
        if (e != null)
        {
            if (e.Params == null)
                e.Params = new List<Param>();

            // Any existing parameter with this key is removed first, so the event carries exactly
            // one value per key when it is raised again.
            e.Params.RemoveAll(c => c.Key == p.Key);

            e.Params.Add(p);

            Raise(e);
        }
    }

    public override void Command(Command command)
    {
        base.Command(command);

        // The base handling runs even for queued commands, so it runs a second time when the
        // command is replayed.
        if (mControl == null)
        {
            if (mCommands == null)
                mCommands = new List<Command>();

            mCommands.Add(command);
            return;
        }

        switch (command.Name)
        {
            case "showdetails":
                mControl.SelectColumn(command.GetParamValue(Element.ColumnIDKey));
                break;
            case "togglecolumn":
                mControl.SelectChecker(command.GetParamValue(Element.ColumnIDKey));
                var columns = mControl.GetSelectedCheckerIds();
                var columnsEvent = Element.ColumnsChanged.FirstOrDefault();
                // Reports every selected checker, not just the toggled one; for example, selected
                // IDs a and b give the value "a,b".
                Raise(columnsEvent, new Param { Key = Element.ColumnsChangedKey, Value = string.Join(",", columns.ToArray()) });
                break;
            case "togglesubfact":
                var id = command.GetParamValue(Element.SubFactIDKey);
                // Flips the current state of the sub-fact.
                mControl.SetActiveSubfact(id, !mControl.GetSubfactState(id));
                var subfacts = mControl.GetSelectedSubfactKeys();
                var subfactsEvent = Element.ChecksChanged.FirstOrDefault();
                Raise(subfactsEvent, new Param { Key = Element.ChecksChangedKey, Value = string.Join(",", subfacts.ToArray()) });
                break;
            case "sortsubfact":
                mControl.Sort(command.GetParamValue(Element.SubFactIDKey));
                break;
            case "sortfactvisiblepartmaxtomin":
                mControl.SortByVisibleFactParts(command.GetParamValue(Element.FactIDKey), false);
                break;
            case "sortfactvisiblepartmintomax":
                mControl.SortByVisibleFactParts(command.GetParamValue(Element.FactIDKey), true);
                break;
            // Adds the listed columns to the current selection without clearing it first and
            // raises no event, unlike togglecolumn.
            case "selectcolumns":
                var columnsString = command.GetParamValue(Element.ColumnsChangedKey);
                if (columnsString != null)
                {
                    var columnIds = columnsString.Split(',');
                    columnIds.ForEach(columnID => mControl.SelectChecker(columnID));
                }
                break;
            case "selectchecks":
                var checksString = command.GetParamValue(Element.ChecksChangedKey);
                if (checksString != null)
                {
                    // Clears every sub-fact first, so exactly the listed ones end up active.
                    mControl.SetActiveAllSubfacts(false);
                    var checkIds = checksString.Split(',');
                    checkIds.ForEach(subfactID => mControl.SetActiveSubfact(subfactID, true));
                }
                break;
            case "selectfacts":
                var factsString = command.GetParamValue(Element.SelectedFactsKey);
                if (factsString != null)
                {
                    mControl.DeselectAll();
                    var factIDs = factsString.Split(',');
                    factIDs.ForEach(factID => mControl.Toggle(factID));
                }
                break;
            case "collapse":
                var collapseValue = command.GetParamValue(Element.CollapseKey);
                var collapsed = true;
                // Only a parsable value such as "true" or "False" changes the state; anything else
                // leaves IsCollapsed as it is.
                if (bool.TryParse(collapseValue, out collapsed))
                    mControl.IsCollapsed = collapsed;
                break;
            // Unknown command names are ignored.
            default:
                break;
        }
    }
}
