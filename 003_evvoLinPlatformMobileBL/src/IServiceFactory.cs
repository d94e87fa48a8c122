/*
 * Resolves a service instance by its type through a single generic method.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IServiceFactory
    {
        T GetService<T>();
    }
}
