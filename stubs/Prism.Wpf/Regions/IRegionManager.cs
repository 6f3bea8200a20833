// Stand-in for Prism.Wpf: Prism.Regions.IRegionManager.
namespace Prism.Regions
{
    /// <summary>
    /// Holds the regions of a part of the visual tree.
    /// </summary>
    public interface IRegionManager
    {
        /// <summary>
        /// Gets the regions.
        /// </summary>
        IRegionCollection Regions { get; }
    }
}
