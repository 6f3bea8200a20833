// Stand-in for CommonServiceLocator: Microsoft.Practices.ServiceLocation.ServiceLocatorImplBase.
namespace Microsoft.Practices.ServiceLocation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements every <see cref="IServiceLocator"/> member over two methods an adapter writes,
    /// wrapping the container's failures in <see cref="ActivationException"/>.
    /// </summary>
    public abstract class ServiceLocatorImplBase : IServiceLocator
    {
        /// <inheritdoc />
        public virtual object GetService(Type serviceType)
        {
            return GetInstance(serviceType, null);
        }

        /// <inheritdoc />
        public virtual object GetInstance(Type serviceType)
        {
            return GetInstance(serviceType, null);
        }

        /// <inheritdoc />
        public virtual object GetInstance(Type serviceType, string key)
        {
            try
            {
                return DoGetInstance(serviceType, key);
            }
            catch (Exception ex)
            {
                throw new ActivationException("Activation error occurred while trying to get instance of type " + serviceType.Name + ", key \"" + key + "\"", ex);
            }
        }

        /// <inheritdoc />
        public virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            try
            {
                return DoGetAllInstances(serviceType);
            }
            catch (Exception ex)
            {
                throw new ActivationException("Activation error occurred while trying to get all instances of type " + serviceType.Name, ex);
            }
        }

        /// <inheritdoc />
        public virtual TService GetInstance<TService>()
        {
            return (TService)GetInstance(typeof(TService), null);
        }

        /// <inheritdoc />
        public virtual TService GetInstance<TService>(string key)
        {
            return (TService)GetInstance(typeof(TService), key);
        }

        /// <inheritdoc />
        public virtual IEnumerable<TService> GetAllInstances<TService>()
        {
            return GetAllInstances(typeof(TService)).Cast<TService>();
        }

        /// <summary>
        /// Gets the instance from the container; a null key asks for the unnamed one.
        /// </summary>
        protected abstract object DoGetInstance(Type serviceType, string key);

        /// <summary>
        /// Gets every instance of the service type from the container.
        /// </summary>
        protected abstract IEnumerable<object> DoGetAllInstances(Type serviceType);
    }
}
