/*
 * Builds a count table for an info panel. Each setup wraps mTableGO in a fresh OdrTable, aligns
 * the table to the panel bounds, then fills it from the bound element.
 */
using evvoLin.Platform.Entity;

/// <summary> Таблица счетчиков для панели информации </summary>
public class InfoCountControlScript : InfoControlScript<InfoCountControl>
{
    /// <summary> Таблица </summary>
    private OdrTable mTable;

    protected override void OnSetupView(InfoCountControl bindingElement)
    {
        base.OnSetupView(bindingElement);
        this.mTable = new OdrTable(this.mTableGO);
        this.mTableGO.AlignToBounds(new UnityEngine.Bounds(this.ActualSize / 2, this.ActualSize), true, Assets.Platform.Scripts.Core.AlignType.Bottom, Assets.Platform.Scripts.Core.AlignType.Top, Assets.Platform.Scripts.Core.AlignType.Center);
        this.mTable.UpdateData(bindingElement);
    }
}
