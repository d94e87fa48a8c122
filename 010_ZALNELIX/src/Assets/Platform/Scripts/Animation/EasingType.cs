namespace Assets.Platform.Scripts.Animation
{
    /// <summary>
    ///   Типы мягкого изменения объекта Sin, Quad, Cubic
    /// </summary>
    public enum EasingType
    {
        /// <summary>
        /// Linear is the default value.
        /// </summary>
        Linear,
        SinIn,
        SinOut,
        SinInOut,
        QuadInOut,
        CubicInOut,
        CubicOut
    }
}
