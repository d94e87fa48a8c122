namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;

    /// <summary>
    /// Настройки сериализатора: типы элементов, которые он должен знать кроме встроенных.
    /// </summary>
    public interface ISerializerSettings
    {
        /// <summary>
        /// Типы элементов разметки.
        /// </summary>
        Type[] GetElementTypes();
    }
}
