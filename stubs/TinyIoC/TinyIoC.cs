// Stand-in for the TinyIoC container library (not served by NuGet). Only the members that
// 004 (Bootstrapper, Services) and 010 (SceneScript and others) call, written from those callers:
// interface registrations are singletons unless AsMultiInstance, instance registrations return
// the instance, factories run on every resolve, open generics are closed on demand, unregistered
// concrete types are built through their greediest resolvable constructor, ResolveAll keeps
// registration order, and an unknown name throws TinyIoCResolutionException.
namespace TinyIoC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>Constructor arguments given by parameter name.</summary>
    public class NamedParameterOverloads : Dictionary<string, object>
    {
    }

    /// <summary>Thrown when a type (or a named registration) cannot be resolved.</summary>
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type)
            : base("Unable to resolve type: " + type.FullName)
        {
        }

        public TinyIoCResolutionException(Type type, Exception innerException)
            : base("Unable to resolve type: " + type.FullName, innerException)
        {
        }
    }

    /// <summary>Lifetime options of one registration.</summary>
    public sealed class RegisterOptions
    {
        private readonly TinyIoCContainer.Registration registration;

        internal RegisterOptions(TinyIoCContainer.Registration registration)
        {
            this.registration = registration;
        }

        public RegisterOptions AsSingleton()
        {
            this.registration.SetSingleton(true);
            return this;
        }

        public RegisterOptions AsMultiInstance()
        {
            this.registration.SetSingleton(false);
            return this;
        }
    }

    /// <summary>A small dependency container.</summary>
    public sealed class TinyIoCContainer
    {
        private static readonly TinyIoCContainer current = new TinyIoCContainer();

        private readonly object sync = new object();
        private readonly List<Registration> registrations = new List<Registration>();
        private readonly Dictionary<Tuple<Type, string>, Registration> byKey = new Dictionary<Tuple<Type, string>, Registration>();

        /// <summary>The process-wide container.</summary>
        public static TinyIoCContainer Current
        {
            get { return current; }
        }

        public RegisterOptions Register<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class, TInterface
        {
            return this.Register(typeof(TInterface), typeof(TImplementation), string.Empty);
        }

        public RegisterOptions Register<TInterface, TImplementation>(string name)
            where TInterface : class
            where TImplementation : class, TInterface
        {
            return this.Register(typeof(TInterface), typeof(TImplementation), name);
        }

        public RegisterOptions Register<T>(T instance)
            where T : class
        {
            return this.Register(instance, string.Empty);
        }

        public RegisterOptions Register<T>(T instance, string name)
            where T : class
        {
            return this.Add(new Registration(typeof(T), name) { Instance = instance, HasInstance = true });
        }

        public RegisterOptions Register(Type registerType, Type registerImplementation)
        {
            return this.Register(registerType, registerImplementation, string.Empty);
        }

        public RegisterOptions Register(Type registerType, Type registerImplementation, string name)
        {
            // Registrations by type are singletons until AsMultiInstance says otherwise.
            Registration registration = new Registration(registerType, name) { Implementation = registerImplementation };
            registration.SetSingleton(true);
            return this.Add(registration);
        }

        public RegisterOptions Register<T>(Func<TinyIoCContainer, NamedParameterOverloads, T> factory)
            where T : class
        {
            return this.Add(new Registration(typeof(T), string.Empty) { Factory = (c, o) => factory(c, o) });
        }

        public T Resolve<T>()
            where T : class
        {
            return (T)this.Resolve(typeof(T), string.Empty, null);
        }

        public T Resolve<T>(string name)
            where T : class
        {
            return (T)this.Resolve(typeof(T), name, null);
        }

        public T Resolve<T>(NamedParameterOverloads parameters)
            where T : class
        {
            return (T)this.Resolve(typeof(T), string.Empty, parameters);
        }

        public object Resolve(Type resolveType)
        {
            return this.Resolve(resolveType, string.Empty, null);
        }

        public object Resolve(Type resolveType, string name)
        {
            return this.Resolve(resolveType, name, null);
        }

        /// <summary>Resolves every registration of T in registration order: the named ones, and
        /// the unnamed one too when includeUnnamed is set.</summary>
        public IEnumerable<T> ResolveAll<T>(bool includeUnnamed)
            where T : class
        {
            return this.ResolveAll(typeof(T), includeUnnamed).Cast<T>().ToList();
        }

        public IEnumerable<object> ResolveAll(Type resolveType, bool includeUnnamed)
        {
            List<Registration> matching;
            lock (this.sync)
            {
                matching = this.registrations
                    .Where(r => r.Type == resolveType && (includeUnnamed || r.Name.Length > 0))
                    .ToList();
            }

            return matching.Select(r => r.GetInstance(this, resolveType, null)).ToList();
        }

        /// <summary>True when Resolve(type) would find a registration or a buildable type.</summary>
        public bool CanResolve(Type type)
        {
            return this.CanResolve(type, new HashSet<Type>());
        }

        private RegisterOptions Add(Registration registration)
        {
            Tuple<Type, string> key = Tuple.Create(registration.Type, registration.Name);
            lock (this.sync)
            {
                Registration old;
                if (this.byKey.TryGetValue(key, out old))
                {
                    // A repeated registration replaces the old one and keeps its place in the order.
                    this.registrations[this.registrations.IndexOf(old)] = registration;
                }
                else
                {
                    this.registrations.Add(registration);
                }

                this.byKey[key] = registration;
            }

            return new RegisterOptions(registration);
        }

        private Registration Find(Type type, string name)
        {
            lock (this.sync)
            {
                Registration registration;
                if (this.byKey.TryGetValue(Tuple.Create(type, name), out registration))
                {
                    return registration;
                }

                if (type.IsGenericType && !type.IsGenericTypeDefinition
                    && this.byKey.TryGetValue(Tuple.Create(type.GetGenericTypeDefinition(), name), out registration))
                {
                    return registration;
                }

                return null;
            }
        }

        private object Resolve(Type type, string name, NamedParameterOverloads parameters)
        {
            name = name ?? string.Empty;
            Registration registration = this.Find(type, name);
            if (registration != null)
            {
                return registration.GetInstance(this, type, parameters);
            }

            if (name.Length > 0 || !IsBuildable(type))
            {
                throw new TinyIoCResolutionException(type);
            }

            return this.Construct(type, parameters);
        }

        private bool CanResolve(Type type, HashSet<Type> visiting)
        {
            if (this.Find(type, string.Empty) != null)
            {
                return true;
            }

            if (!IsBuildable(type) || !visiting.Add(type))
            {
                return false;
            }

            try
            {
                return GetConstructors(type).Any(c => c.GetParameters().All(p => this.CanResolve(p.ParameterType, visiting)));
            }
            finally
            {
                visiting.Remove(type);
            }
        }

        /// <summary>
        /// Unregistered interfaces and delegates are never built here, so an IEnumerable&lt;T&gt;
        /// or Func&lt;T&gt; dependency fails in Resolve and CanResolve unless it was registered
        /// itself. The TinyIoC library instead resolves IEnumerable&lt;T&gt; as every registration
        /// of T and builds Func&lt;T&gt; factories on its own.
        /// </summary>
        private static bool IsBuildable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static IEnumerable<ConstructorInfo> GetConstructors(Type type)
        {
            return type.GetConstructors().OrderByDescending(c => c.GetParameters().Length);
        }

        internal object Construct(Type type, NamedParameterOverloads parameters)
        {
            foreach (ConstructorInfo constructor in GetConstructors(type))
            {
                ParameterInfo[] infos = constructor.GetParameters();
                bool usable = infos.All(p =>
                    (parameters != null && parameters.ContainsKey(p.Name)) || this.CanResolve(p.ParameterType));
                if (!usable)
                {
                    continue;
                }

                object[] args = new object[infos.Length];
                for (int i = 0; i < infos.Length; i++)
                {
                    object value;
                    args[i] = parameters != null && parameters.TryGetValue(infos[i].Name, out value)
                        ? value
                        : this.Resolve(infos[i].ParameterType, string.Empty, null);
                }

                try
                {
                    return constructor.Invoke(args);
                }
                catch (TargetInvocationException e)
                {
                    throw new TinyIoCResolutionException(type, e.InnerException);
                }
            }

            throw new TinyIoCResolutionException(type);
        }

        /// <summary>One registration: an instance, a factory, or an implementation type (maybe an
        /// open generic), with its lifetime.</summary>
        internal sealed class Registration
        {
            private readonly object sync = new object();
            private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
            private bool singleton;

            public Registration(Type type, string name)
            {
                this.Type = type;
                this.Name = name ?? string.Empty;
            }

            public Type Type { get; private set; }

            public string Name { get; private set; }

            public Type Implementation { get; set; }

            public object Instance { get; set; }

            public bool HasInstance { get; set; }

            public Func<TinyIoCContainer, NamedParameterOverloads, object> Factory { get; set; }

            public void SetSingleton(bool value)
            {
                lock (this.sync)
                {
                    this.singleton = value;
                    this.singletons.Clear();
                }
            }

            public object GetInstance(TinyIoCContainer container, Type requested, NamedParameterOverloads parameters)
            {
                if (this.HasInstance)
                {
                    return this.Instance;
                }

                if (!this.singleton)
                {
                    return this.Create(container, requested, parameters);
                }

                // One instance per closed type, built once even when several threads ask at once.
                lock (this.sync)
                {
                    object instance;
                    if (!this.singletons.TryGetValue(requested, out instance))
                    {
                        instance = this.Create(container, requested, parameters);
                        this.singletons[requested] = instance;
                    }

                    return instance;
                }
            }

            private object Create(TinyIoCContainer container, Type requested, NamedParameterOverloads parameters)
            {
                if (this.Factory != null)
                {
                    return this.Factory(container, parameters ?? new NamedParameterOverloads());
                }

                Type implementation = this.Implementation;
                if (implementation.IsGenericTypeDefinition)
                {
                    implementation = implementation.MakeGenericType(requested.GetGenericArguments());
                }

                return container.Construct(implementation, parameters);
            }
        }
    }
}
