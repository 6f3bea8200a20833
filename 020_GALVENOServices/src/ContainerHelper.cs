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
    }
}
