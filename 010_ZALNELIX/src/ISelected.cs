/// <summary>
/// Exposes a readable and writable Selected flag on the types that implement it.
/// </summary>
public interface ISelected
{
    bool Selected { get; set; }
}
