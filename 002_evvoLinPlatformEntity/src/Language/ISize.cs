namespace evvoLin.Platform.Entity.Language
{
    /// <summary>
    /// Интерфейс сущностей, у которых указывается размер
    /// </summary>
    public interface ISize
    {
        /// <summary>
        /// Размер
        /// </summary>
        int Size { get; set; }
    }
}
