using System;
using LightInject;

namespace IxneDor
{
    /// <summary>
    /// Registrations of existing instances under a lifetime the caller chooses (for example one
    /// that keeps the container from disposing a shared instance).
    /// </summary>
    public static class RegistryExtensions
    {
        /// <summary>
        /// Registers the instance as <typeparamref name="TService"/> under the lifetime.
        /// </summary>
        public static IServiceRegistry RegisterInstance<TService>(this IServiceRegistry registry, TService instance, ILifetime lifetime)
        {
            return registry.Register<TService>(factory => instance, lifetime);
        }

        /// <summary>
        /// Registers the instance as <paramref name="serviceType"/> under the lifetime.
        /// </summary>
        public static IServiceRegistry RegisterInstance(this IServiceRegistry registry, Type serviceType, object instance, ILifetime lifetime)
        {
            return registry.Register(new ServiceRegistration
            {
                ServiceType = serviceType,
                ServiceName = string.Empty,
                FactoryExpression = (Func<IServiceFactory, object>)(factory => instance),
                Lifetime = lifetime
            });
        }
    }
}
