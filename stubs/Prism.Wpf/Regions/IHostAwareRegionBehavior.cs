// Stand-in for Prism.Wpf: Prism.Regions.IHostAwareRegionBehavior.
namespace Prism.Regions
{
    using System.Windows;

    /// <summary>
    /// A region behavior that also needs the region's host control.
    /// </summary>
    public interface IHostAwareRegionBehavior : IRegionBehavior
    {
        /// <summary>
        /// Gets or sets the host control.
        /// </summary>
        DependencyObject HostControl { get; set; }
    }
}
