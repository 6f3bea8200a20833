using System;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The interface for locating service.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Resolves service by the type.
        /// </summary>
        /// <typeparam name="T">The service type.</typeparam>
        /// <returns>The service instance.</returns>
        T Resolve<T>();

        /// <summary>
        /// Resolves service by the type and name.
        /// </summary>
        /// <typeparam name="T">The service type.</typeparam>
        /// <param name="name">The service name.</param>
        /// <returns>The service instance.</returns>
        T Resolve<T>(string name);

        /// <summary>
        /// Resolves service by the type and frame.
        /// </summary>
        /// <typeparam name="T">The service type.</typeparam>
        /// <param name="frameId">The frame <see cref="Guid">identifier</see>.</param>
        /// <returns>The service instance.</returns>
        T Resolve<T>(Guid frameId);
    }
}
