// Stand-in for CommonServiceLocator: Microsoft.Practices.ServiceLocation.IServiceLocator.
namespace Microsoft.Practices.ServiceLocation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Resolves services from whatever container stands behind it.
    /// </summary>
    public interface IServiceLocator : IServiceProvider
    {
        /// <summary>
        /// Gets the unnamed instance of the service type.
        /// </summary>
        object GetInstance(Type serviceType);

        /// <summary>
        /// Gets the instance registered under the key.
        /// </summary>
        object GetInstance(Type serviceType, string key);

        /// <summary>
        /// Gets every instance of the service type.
        /// </summary>
        IEnumerable<object> GetAllInstances(Type serviceType);

        /// <summary>
        /// Gets the unnamed instance of <typeparamref name="TService"/>.
        /// </summary>
        TService GetInstance<TService>();

        /// <summary>
        /// Gets the instance of <typeparamref name="TService"/> registered under the key.
        /// </summary>
        TService GetInstance<TService>(string key);

        /// <summary>
        /// Gets every instance of <typeparamref name="TService"/>.
        /// </summary>
        IEnumerable<TService> GetAllInstances<TService>();
    }
}
