/// <summary>
/// Three mesh shapes, Tor, Mount and CutSector, with Tor as the zero default.
/// </summary>
public enum MeshType
{
    Tor,
    Mount,
    CutSector
}
