/*
 * Generic two-way conversion between objects and their string form.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface ISerializer
    {
        T Deserialize<T>(string content);
        string Serialize<T>(T obj);
    }
}
