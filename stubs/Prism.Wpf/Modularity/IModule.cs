// Stand-in for Prism.Wpf: Prism.Modularity.IModule.
namespace Prism.Modularity
{
    /// <summary>
    /// A module: the module manager creates it through the container and initializes it once.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Registers the module's types and views.
        /// </summary>
        void Initialize();
    }
}
