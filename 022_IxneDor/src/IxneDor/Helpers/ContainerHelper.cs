namespace IxneDor.Helpers
{
    using LightInject;

    /// <summary>
    /// Container registrations of one implementation under several service types.
    /// </summary>
    public static class ContainerHelper
    {
        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> with the lifetime and makes both service
        /// types resolve to that same registration (so a per-container lifetime gives one shared
        /// instance).
        /// </summary>
        public static void RegisterMultiple<TImplementation, TService1, TService2>(this IServiceRegistry container, ILifetime lifetime = null)
            where TImplementation : TService1, TService2
        {
            container.Register<TImplementation>(lifetime);
            container.Register<TService1>(factory => factory.GetInstance<TImplementation>());
            container.Register<TService2>(factory => factory.GetInstance<TImplementation>());
        }

        /// <summary>
        /// Registers <typeparamref name="TImplementation"/> with the lifetime and makes all three
        /// service types resolve to that same registration.
        /// </summary>
        public static void RegisterMultiple<TImplementation, TService1, TService2, TService3>(this IServiceRegistry container, ILifetime lifetime = null)
            where TImplementation : TService1, TService2, TService3
        {
            RegisterMultiple<TImplementation, TService1, TService2>(container, lifetime);
            container.Register<TService3>(factory => factory.GetInstance<TImplementation>());
        }
    }
}
