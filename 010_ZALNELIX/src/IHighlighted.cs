/// <summary>
/// Exposes a readable and writable Highlighted flag on the types that implement it.
/// </summary>
public interface IHighlighted
{
    bool Highlighted { get; set; }
}
