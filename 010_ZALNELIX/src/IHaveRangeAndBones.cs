using System;
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;

/// <summary>
///   Позволяет работать с объектами, у которых есть диапазон цветов и характерные точки
/// </summary>
public interface IHaveRangeAndBones
{
    /// <summary>
    /// Implementers must support both reading and writing the range and all four animated points.
    /// </summary>
    IntRange Range { get; set; }
    AnimatedVector3 BoneLT { get; set; }
    AnimatedVector3 BoneLB { get; set; }
    AnimatedVector3 BoneRT { get; set; }
    AnimatedVector3 BoneRB { get; set; }
}
