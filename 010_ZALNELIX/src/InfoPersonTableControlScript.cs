/*
 * Sets up a person table on an info panel, aligns it to the panel bounds and forwards the table's
 * collapse and expand notifications as element events.
 */
using Assets.Controls.CaseTwoAndThree.InfoControl.Scripts;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;

/// <summary> Таблица персоны для панели информации </summary>
public class InfoPersonTableControlScript : InfoControlScript<InfoPersonTableControl>
{
    /// <summary> Таблица </summary>
    private PersonTable mTable;

    protected override void OnSetupView(InfoPersonTableControl bindingElement)
    {
        base.OnSetupView(bindingElement);
        // A new PersonTable is made on every setup and gets its data and size as properties, so
        // UpdateData takes no arguments.
        this.mTable = new PersonTable(this.mTableGO) {InfoPerson = bindingElement, ActualSize = this.ActualSize };
        this.mTableGO.AlignToBounds(new UnityEngine.Bounds(this.ActualSize / 2, this.ActualSize), true, AlignType.Bottom, AlignType.Top, AlignType.Center);      // выравнивание по нижнему краю основы панели
        this.mTable.UpdateData();

        this.mTable.Collapse += () => this.Raise(Element.CollapseEvent.Event);
        this.mTable.Expand += () => this.Raise(Element.ExpandEvent.Event);
    }
}
