// Stand-in for Prism.Wpf: Prism.Regions.IRegionViewRegistry.
namespace Prism.Regions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The views registered for each region name, which fill the region when it is made.
    /// </summary>
    public interface IRegionViewRegistry
    {
        /// <summary>
        /// Raised when a view is registered.
        /// </summary>
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        /// <summary>
        /// Makes the views registered for the region name.
        /// </summary>
        IEnumerable<object> GetContents(string regionName);

        /// <summary>
        /// Registers a view type, made through the container, for the region name.
        /// </summary>
        void RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>
        /// Registers a function that makes the view for the region name.
        /// </summary>
        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }
}
