/*
 * Marker scale is either constant on screen or constant in the world, with ConstantScreen as the
 * default.
 */
namespace DaMap
{
    public enum MarkerScaleMode
    {
        ConstantScreen,
        ConstantWorld
    }
}
