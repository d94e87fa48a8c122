/*
 * Shows a person table on an info panel. Setup aligns mTableGO to the panel's bounds and pushes
 * the bound element into a DocTable.
 */
using evvoLin.Platform.Entity;

/// <summary> Таблица персоны для панели информации </summary>
public class InfoPersonControlScript : InfoControlScript<InfoPersonControl>
{
    /// <summary> Таблица </summary>
    private DocTable mTable;

    protected override void OnSetupView(InfoPersonControl bindingElement)
    {
        base.OnSetupView(bindingElement);
        // The DocTable is created on the first setup only and is reused on later calls.
        this.mTable = this.mTable ?? new DocTable(this.mTableGO);
        this.mTableGO.AlignToBounds(new UnityEngine.Bounds(this.ActualSize / 2, this.ActualSize), true, Assets.Platform.Scripts.Core.AlignType.Bottom, Assets.Platform.Scripts.Core.AlignType.Top, Assets.Platform.Scripts.Core.AlignType.Center);
        this.mTable.UpdateData(bindingElement);
    }
}
