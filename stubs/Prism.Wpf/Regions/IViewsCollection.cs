// Stand-in for Prism.Wpf: Prism.Regions.IViewsCollection.
namespace Prism.Regions
{
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// The views of a region, which notifies its changes.
    /// </summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        /// <summary>
        /// Tells whether the view is in the region.
        /// </summary>
        bool Contains(object value);
    }
}
