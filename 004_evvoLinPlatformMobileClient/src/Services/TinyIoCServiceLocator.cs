namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CommonServiceLocator;

    using TinyIoC;

    /// <summary>
    /// A service locator that uses the <see cref="TinyIoCContainer"/> as its registry.
    /// </summary>
    internal class TinyIoCServiceLocator : IServiceLocator
    {
        /// <summary>
        /// The underlying container that is encapsulated by this TinyIoCServiceLocator.
        /// </summary>
        private readonly TinyIoCContainer _container;

        /// <summary>
        /// Initializes a new instance of TinyIoCServiceLocator using the specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <remarks>If the container passed in is null then we default to <see cref="TinyIoCContainer.Current"/> </remarks>
        public TinyIoCServiceLocator(TinyIoCContainer container)
        {
            // default to the current default container if one isn't passed in.
            _container = container ?? TinyIoCContainer.Current;
        }

        /// <summary>
        /// Initializes a new instance of TinyIoCServiceLocator using <see cref="TinyIoCContainer.Current"/>.
        /// </summary>
        public TinyIoCServiceLocator() : this(null)
        {
            
        }

        #region IServiceLocator Members

        /// <summary>
        /// Resolves all the requested service instances.
        /// </summary>
        /// <returns>
        /// Sequence of service instance objects.
        /// </returns>
        public IEnumerable<TService> GetAllInstances<TService>()
        {
            // The true argument includes unnamed registrations as well as named ones.
            return _container.ResolveAll(typeof(TService), true).Cast<TService>();
        }

        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return _container.ResolveAll(serviceType, true);
        }

        /// <summary>
        /// Resolves the requested service instance.
        /// </summary>
        /// <returns>
        /// The requested service instance.
        /// </returns>
        /// <param name="key">Name of registered service you want. May be null.</param>
        public TService GetInstance<TService>(string key)
        {
            // A null key resolves the unnamed registration.
            return (TService) _container.Resolve(typeof (TService), key);
        }

        public TService GetInstance<TService>()
        {
            return (TService) _container.Resolve(typeof (TService));
        }

        public object GetInstance(Type serviceType, string key)
        {
            return _container.Resolve(serviceType, key);
        }

        public object GetInstance(Type serviceType)
        {
            return _container.Resolve(serviceType);
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <returns>
        /// A service object of type <paramref name="serviceType" />.
        /// -or-
        /// null if there is no service object of type <paramref name="serviceType" />.
        /// </returns>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        public object GetService(Type serviceType)
        {
            // TinyIoC throws when the type cannot be resolved; it does not return null as the
            // summary says.
            return _container.Resolve(serviceType);
        }

        #endregion
    }
}
