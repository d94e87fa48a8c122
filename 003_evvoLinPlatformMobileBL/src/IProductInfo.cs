/*
 * Identifies the running product by code, operating system and version.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IProductInfo
    {
        string ProductCode { get; set; }
        string OS { get; set; }
        string CurrentVersion { get; set; }
    }
}
