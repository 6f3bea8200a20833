namespace IxneDor.Helpers
{
    using System.Linq;
    using LightInject;

    /// <summary>
    /// Container registrations of one implementation under several service types.
    /// </summary>
    public static class ContainerHelper
    {
        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> with the lifetime and makes both service
        /// types resolve to that same registration (so a per-container lifetime gives one shared
        /// instance). A service type registered here first is registered without a name, so that it
        /// resolves plainly beside later named ones; a service type that is already registered gets
        /// this one under the implementation's name, so that several implementations of one service
        /// (e.g. IRunnable) all stay listed, each once.
        /// </summary>
        public static void RegisterMultiple<TImplementation, TService1, TService2>(this IServiceRegistry container, ILifetime lifetime = null)
            where TImplementation : TService1, TService2
        {
            container.Register<TImplementation>(lifetime);
            container.Register<TService1>(factory => factory.GetInstance<TImplementation>(), GetServiceName<TImplementation, TService1>(container));
            container.Register<TService2>(factory => factory.GetInstance<TImplementation>(), GetServiceName<TImplementation, TService2>(container));
        }

        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> with the lifetime and makes both service
        /// types resolve to that same registration under <paramref name="serviceName"/>, so a later
        /// registration of the same name replaces it (e.g. a fake adapter in place of the real one).
        /// </summary>
        public static void RegisterMultiple<TImplementation, TService1, TService2>(this IServiceRegistry container, ILifetime lifetime, string serviceName)
            where TImplementation : TService1, TService2
        {
            container.Register<TImplementation>(lifetime);
            container.Register<TService1>(factory => factory.GetInstance<TImplementation>(), serviceName);
            container.Register<TService2>(factory => factory.GetInstance<TImplementation>(), serviceName);
        }

        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> with the lifetime and makes all three
        /// service types resolve to that same registration.
        /// </summary>
        public static void RegisterMultiple<TImplementation, TService1, TService2, TService3>(this IServiceRegistry container, ILifetime lifetime = null)
            where TImplementation : TService1, TService2, TService3
        {
            RegisterMultiple<TImplementation, TService1, TService2>(container, lifetime);
            container.Register<TService3>(factory => factory.GetInstance<TImplementation>(), GetServiceName<TImplementation, TService3>(container));
        }
    
        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> as one more implementation of
        /// <typeparamref name="TService"/>, named by its full type name, so that a parameter marked
        /// with <see cref="InjectTypeAttribute"/> of that type can ask for it.
        /// </summary>
        public static void RegisterNamed<TService, TImplementation>(this IServiceRegistry container)
            where TImplementation : TService
        {
            container.Register<TService, TImplementation>(typeof(TImplementation).FullName);
        }

        /// <summary>
        /// Registers one instance per container of <typeparamref name="TImplementation"/> as a
        /// runnable, named by its full type name, so that it is started and stopped with the
        /// application beside the other runnables.
        /// </summary>
        public static void RegisterRunnable<TImplementation>(this IServiceRegistry container)
            where TImplementation : IxneDor.Interfaces.IRunnable
        {
            container.Register<IxneDor.Interfaces.IRunnable, TImplementation>(typeof(TImplementation).FullName, new PerContainerLifetime());
        }

        /// <summary>
        /// No name for the first registration of <typeparamref name="TService"/>, else the
        /// implementation's full name.
        /// </summary>
        private static string GetServiceName<TImplementation, TService>(IServiceRegistry container)
        {
            return container.AvailableServices.Any(s => s.ServiceType == typeof(TService)) ? typeof(TImplementation).FullName : string.Empty;
        }
}
}
