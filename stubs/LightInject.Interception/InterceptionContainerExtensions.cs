// Stand-in for LightInject.Interception: the Intercept extension of LightInject's service registry.
namespace LightInject.Interception
{
    using System;
    using System.Linq;

    using Castle.DynamicProxy;

    /// <summary>
    /// Wraps container services in proxies that send each call through an interceptor.
    /// </summary>
    public static class InterceptionContainerExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Decorates every service registered so far whose registration passes the predicate: the
        /// container then hands out an interface proxy over the real instance, and each call goes
        /// through the interceptor the factory gives. Only interface services can be proxied; others
        /// are left as they are.
        /// </summary>
        public static void Intercept(this IServiceRegistry serviceRegistry, Func<ServiceRegistration, bool> predicate, Func<IServiceFactory, IInterceptor> interceptorFactory)
        {
            var serviceTypes = serviceRegistry.AvailableServices
                .Where(predicate)
                .Select(r => r.ServiceType)
                .Where(t => t.IsInterface && !t.IsGenericTypeDefinition)
                .Distinct()
                .ToArray();

            foreach (var serviceType in serviceTypes)
            {
                Func<IServiceFactory, object, object> decorate = (factory, instance) =>
                    Generator.CreateInterfaceProxyWithTargetInterface(serviceType, instance, new CastleInterceptorAdapter(interceptorFactory(factory)));

                serviceRegistry.Decorate(new DecoratorRegistration
                {
                    ServiceType = serviceType,
                    CanDecorate = predicate,
                    FactoryExpression = MakeTypedFactory(serviceType, decorate)
                });
            }
        }

        /// <summary>
        /// LightInject needs a decorator factory typed Func&lt;IServiceFactory, T, T&gt; for the service
        /// type T.
        /// </summary>
        private static Delegate MakeTypedFactory(Type serviceType, Func<IServiceFactory, object, object> decorate)
        {
            var method = typeof(InterceptionContainerExtensions)
                .GetMethod(nameof(TypedFactory), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(serviceType);
            return (Delegate)method.Invoke(null, new object[] { decorate });
        }

        private static Func<IServiceFactory, T, T> TypedFactory<T>(Func<IServiceFactory, object, object> decorate)
        {
            return (factory, instance) => (T)decorate(factory, instance);
        }
    }
}
