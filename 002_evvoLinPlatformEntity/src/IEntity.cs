namespace evvoLin.Platform.Entity
{
    /// <summary>
    /// Интерфейс объекта.
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// ID объекта.
        /// </summary>
        long ID { get; set; }

        /// <summary>
        /// Когда истина, объект считается активным и работает стандартно. В ином случае, объект неактивен.
        /// </summary>
        bool IsActive { get; set; }
    }
}
