/*
 * Adapts a LightInject service container to the common service locator base class, so lookups made
 * through that locator API are forwarded to the container.
 */
using System;
using System.Collections.Generic;
using LightInject;
using Microsoft.Practices.ServiceLocation;

namespace GALVENO.Services.Core
{
    /// <summary>
    ///     This class allows you to use the LightInject Service Container with Prism.
    /// </summary>
    public class LightInjectServiceLocator : ServiceLocatorImplBase
    {
        private readonly IServiceContainer _serviceContainer;

        public LightInjectServiceLocator(IServiceContainer serviceContainer)
        {
            _serviceContainer = serviceContainer;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key asks for the default unnamed registration; any other key selects the
            // registration named by it.
            return key == null ? _serviceContainer.GetInstance(serviceType) : _serviceContainer.GetInstance(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _serviceContainer.GetAllInstances(serviceType);
        }
    }
}
