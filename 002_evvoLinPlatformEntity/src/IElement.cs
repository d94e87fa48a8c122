namespace evvoLin.Platform.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// Интерфейс элемента, содержащего другие элементы.
    /// </summary>
    public interface IElement
    {
        /// <summary>
        /// Элементы, содержащиеся в объекте.
        /// </summary>
        IEnumerable<IElement> Children { get; }
    }
}
