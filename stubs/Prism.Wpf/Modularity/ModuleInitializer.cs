// Stand-in for Prism.Wpf: Prism.Modularity.ModuleInitializer.
namespace Prism.Modularity
{
    using System;

    using Microsoft.Practices.ServiceLocation;
    using Prism.Logging;

    /// <summary>
    /// Creates each module through the container, so its constructor gets its dependencies, and
    /// calls its Initialize.
    /// </summary>
    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly ILoggerFacade _loggerFacade;

        /// <summary>
        /// Creates the initializer.
        /// </summary>
        public ModuleInitializer(IServiceLocator serviceLocator, ILoggerFacade loggerFacade)
        {
            _serviceLocator = serviceLocator ?? throw new ArgumentNullException(nameof(serviceLocator));
            _loggerFacade = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade));
        }

        /// <inheritdoc />
        public void Initialize(ModuleInfo moduleInfo)
        {
            if (moduleInfo == null)
            {
                throw new ArgumentNullException(nameof(moduleInfo));
            }

            try
            {
                var type = Type.GetType(moduleInfo.ModuleType, true);
                var module = (IModule)_serviceLocator.GetInstance(type);
                module.Initialize();
            }
            catch (Exception ex)
            {
                _loggerFacade.Log("An exception occurred while initializing module '" + moduleInfo.ModuleName + "': " + ex, Category.Exception, Priority.High);
                // Failures are rethrown here as InvalidOperationException after logging; Prism's
                // ModuleInitializer throws a ModuleInitializeException instead.
                throw new InvalidOperationException("Module '" + moduleInfo.ModuleName + "' failed to initialize.", ex);
            }
        }
    }
}
