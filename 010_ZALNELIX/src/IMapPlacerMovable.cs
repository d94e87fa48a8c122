/// <summary>
/// A map placer's child that is stacked above or below the placer's body (bars, titles) rather than centred on it.
/// </summary>
public interface IMapPlacerMovable
{
}
