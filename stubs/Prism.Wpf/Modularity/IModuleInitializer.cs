// Stand-in for Prism.Wpf: Prism.Modularity.IModuleInitializer.
namespace Prism.Modularity
{
    /// <summary>
    /// Creates and initializes one module.
    /// </summary>
    public interface IModuleInitializer
    {
        /// <summary>
        /// Creates the module of the entry and calls its Initialize.
        /// </summary>
        void Initialize(ModuleInfo moduleInfo);
    }
}
