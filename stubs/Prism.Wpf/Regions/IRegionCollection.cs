// Stand-in for Prism.Wpf: Prism.Regions.IRegionCollection.
namespace Prism.Regions
{
    using System.Collections.Generic;

    /// <summary>
    /// The regions of a region manager, by name.
    /// </summary>
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>
        /// Gets the region of the given name; throws if there is none.
        /// </summary>
        IRegion this[string regionName] { get; }

        /// <summary>
        /// Adds a region.
        /// </summary>
        void Add(IRegion region);

        /// <summary>
        /// Tells whether a region of the given name is held.
        /// </summary>
        bool ContainsRegionWithName(string regionName);
    }
}
