// Stand-in for Prism.Wpf: Prism.Modularity.IModuleManager.
namespace Prism.Modularity
{
    /// <summary>
    /// Initializes the catalog's modules.
    /// </summary>
    public interface IModuleManager
    {
        /// <summary>
        /// Initializes every module of the catalog once.
        /// </summary>
        void Run();
    }
}
