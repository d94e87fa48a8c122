namespace evvoLin.Platform.Entity
{
    /// <summary>
    /// Интерфейс элемента управления (Control).
    /// </summary>
    public interface IControl : IElement
    {
    }
}
