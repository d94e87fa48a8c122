namespace evvoLin.Platform.Entity
{
    using System.Collections.Generic;

    /// <summary>
    /// Интерфейс элемента-списка.
    /// </summary>
    public interface IElementItems
    {
        /// <summary>
        /// Элементы списка.
        /// </summary>
        List<object> Items { get; }
    }
}
