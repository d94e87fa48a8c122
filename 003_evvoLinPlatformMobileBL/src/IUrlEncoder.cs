/*
 * Single-method contract that returns an encoded form of a URL.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IUrlEncoder
    {
        string Encode(string url);
    }
}
