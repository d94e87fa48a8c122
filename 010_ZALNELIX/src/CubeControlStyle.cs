/// <summary>
/// After base setup, makes every segment in CubeModule.instance.hiddenSegments visible again,
/// iterating over an array copy of that list.
/// </summary>
public class CubeControlStyle : CubeControlStyleBase
{
    public override void OnSetupView(evvoLin.Platform.Entity.CubeControl element)
    {
        base.OnSetupView(element);

        int[] arr = CubeModule.instance.hiddenSegments.ToArray();

        foreach (int par in arr)
        {
            CubeModule.instance.SetPartVisible(par, true);
        }
    }
}
