// Stand-in for Prism.Wpf: Prism.Modularity.ModuleManager.
namespace Prism.Modularity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Prism.Logging;

    /// <summary>
    /// Initializes the catalog's modules in catalog order, each after the modules it depends on.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer _moduleInitializer;
        private readonly IModuleCatalog _moduleCatalog;
        private readonly ILoggerFacade _loggerFacade;
        private readonly HashSet<string> _initialized = new HashSet<string>();

        /// <summary>
        /// Creates the manager.
        /// </summary>
        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog, ILoggerFacade loggerFacade)
        {
            _moduleInitializer = moduleInitializer ?? throw new ArgumentNullException(nameof(moduleInitializer));
            _moduleCatalog = moduleCatalog ?? throw new ArgumentNullException(nameof(moduleCatalog));
            _loggerFacade = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade));
        }

        /// <inheritdoc />
        public void Run()
        {
            // This stub does not call the catalog's Initialize and loads every entry. Prism's
            // ModuleManager.Run initializes the catalog first and loads only the modules whose
            // InitializationMode is WhenAvailable.
            var modules = _moduleCatalog.Modules.ToList();
            foreach (var module in modules)
            {
                Initialize(module, modules, new HashSet<string>());
            }
        }

        private void Initialize(ModuleInfo module, List<ModuleInfo> modules, HashSet<string> path)
        {
            if (_initialized.Contains(module.ModuleName))
            {
                return;
            }

            if (!path.Add(module.ModuleName))
            {
                // A cycle is found here while walking dependencies and reported as
                // InvalidOperationException; Prism reports it as CyclicDependencyFoundException.
                throw new InvalidOperationException("Module '" + module.ModuleName + "' depends on itself through its dependencies.");
            }

            foreach (var name in module.DependsOn)
            {
                var dependency = modules.FirstOrDefault(m => m.ModuleName == name);
                if (dependency == null)
                {
                    throw new InvalidOperationException("Module '" + module.ModuleName + "' depends on '" + name + "', which is not in the catalog.");
                }

                Initialize(dependency, modules, path);
            }

            _loggerFacade.Log("Initializing module '" + module.ModuleName + "'", Category.Debug, Priority.Low);
            _moduleInitializer.Initialize(module);
            _initialized.Add(module.ModuleName);
        }
    }
}
