// Stand-in for Prism.Wpf: Prism.Regions.IRegion.
namespace Prism.Regions
{
    /// <summary>
    /// A named place of the shell that shows views.
    /// </summary>
    public interface IRegion
    {
        /// <summary>
        /// Gets the region's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the region's views.
        /// </summary>
        IViewsCollection Views { get; }

        /// <summary>
        /// Adds a view.
        /// </summary>
        IRegionManager Add(object view);

        /// <summary>
        /// Adds a view under a name.
        /// </summary>
        IRegionManager Add(object view, string viewName);

        /// <summary>
        /// Removes a view.
        /// </summary>
        void Remove(object view);

        /// <summary>
        /// Gets or sets the region manager the region belongs to.
        /// </summary>
        IRegionManager RegionManager { get; set; }
    }
}
