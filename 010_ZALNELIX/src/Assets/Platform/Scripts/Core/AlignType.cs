namespace Assets.Platform.Scripts.Core
{
    /// <summary>
    ///   Типы выравнивания. Используются в CustomSliceBoxes
    /// </summary>
    public enum AlignType
    {
        /// <summary>
        /// Stretch is the default value.
        /// </summary>
        Stretch,
        Center,
        Bottom,
        Top,
        Middle
    }
}
