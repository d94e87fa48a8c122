/// <summary>
/// Two view modes: all points, or only a couple of points.
/// </summary>
public enum GraphSizeChangeState
{
    ViewAll,
    ViewCoupleOfPoints,
}
