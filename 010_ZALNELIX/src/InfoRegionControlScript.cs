/*
 * Shows a region table on an info panel. Setup aligns mTableGO to the panel's bounds and passes
 * the bound region element to a RegionTable.
 */
using evvoLin.Platform.Entity;

/// <summary> Таблица региона для панели информации </summary>
public class InfoRegionControlScript : InfoControlScript<InfoRegionControl>
{
    /// <summary> Таблица </summary>
    private RegionTable mTable;

    protected override void OnSetupView(InfoRegionControl bindingElement)
    {
        base.OnSetupView(bindingElement);
        // The RegionTable builds its fixed layout once, on the first setup, and later calls only
        // refill it.
        this.mTable = this.mTable ?? new RegionTable(this.mTableGO);
        this.mTableGO.AlignToBounds(new UnityEngine.Bounds(this.ActualSize / 2, this.ActualSize), true, Assets.Platform.Scripts.Core.AlignType.Bottom, Assets.Platform.Scripts.Core.AlignType.Top, Assets.Platform.Scripts.Core.AlignType.Center);
        this.mTable.UpdateData(bindingElement);
    }
}
