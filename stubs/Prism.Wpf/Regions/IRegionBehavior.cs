// Stand-in for Prism.Wpf: Prism.Regions.IRegionBehavior.
namespace Prism.Regions
{
    /// <summary>
    /// Behaviour added to a region when it is made.
    /// </summary>
    public interface IRegionBehavior
    {
        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        IRegion Region { get; set; }

        /// <summary>
        /// Starts the behaviour on the region.
        /// </summary>
        void Attach();
    }
}
