namespace GALVENO.Services
{
    using IxneDor.Helpers;
    using IxneDor.Interfaces;
    using LightInject;

    /// <summary>
    /// Registrations that need more than one Register call.
    /// </summary>
    public static class ContainerHelper
    {
        /// <summary>
        /// Registers one instance per container of TImplementation, both as TService and as a
        /// runnable, so that it is started and stopped with the application.
        /// </summary>
        public static void RegisterRunnableService<TImplementation, TService>(this IContainer container)
            where TImplementation : TService, IRunnable
        {
            container.RegisterMultiple<TImplementation, IRunnable, TService>(new PerContainerLifetime());
        }

        /// <summary>
        /// Registers one instance per container of TImplementation as a runnable, listed under its
        /// own name beside the other runnables, so that it is started and stopped with the
        /// application.
        /// </summary>
        public static void RegisterRunnable<TImplementation>(this IContainer container)
            where TImplementation : IRunnable
        {
            container.Register<TImplementation>(new PerContainerLifetime());
            container.Register<IRunnable>(factory => factory.GetInstance<TImplementation>(), typeof(TImplementation).FullName);
        }

        /// <summary>
        /// Registers one instance per container of TImplementation as a behavior, listed under its
        /// own name; the lifetime manager creates all behaviors at start, and the one instance
        /// keeps their event subscriptions alive.
        /// </summary>
        public static void RegisterBehavior<TImplementation>(this IContainer container)
            where TImplementation : IBehavior
        {
            container.Register<IBehavior, TImplementation>(typeof(TImplementation).FullName, new PerContainerLifetime());
        }
    }
}
