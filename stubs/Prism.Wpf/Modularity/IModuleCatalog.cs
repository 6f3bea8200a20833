// Stand-in for Prism.Wpf: Prism.Modularity.IModuleCatalog.
namespace Prism.Modularity
{
    using System.Collections.Generic;

    /// <summary>
    /// The modules of the application.
    /// </summary>
    public interface IModuleCatalog
    {
        /// <summary>
        /// Gets the modules, in catalog order.
        /// </summary>
        IEnumerable<ModuleInfo> Modules { get; }

        /// <summary>
        /// Adds a module.
        /// </summary>
        void AddModule(ModuleInfo moduleInfo);
    }
}
