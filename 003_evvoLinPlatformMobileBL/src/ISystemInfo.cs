/*
 * Read-only device facts: memory size, screen aspect and resolution, and device ID.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface ISystemInfo
    {
        long SystemMemorySize { get; }
        string ScreenAspect { get; }
        string DeviceID { get; }
        string ScreenResolution { get; }
    }
}
