// Stand-in for Prism.Wpf: Prism.Regions.Region.
namespace Prism.Regions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;

    /// <summary>
    /// A region holding its views in order; a view name may be given once.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new ViewsCollection();
        private readonly Dictionary<string, object> _named = new Dictionary<string, object>();

        /// <summary>
        /// Creates a region with the given name.
        /// </summary>
        public Region(string name)
        {
            Name = name;
        }

        /// <inheritdoc />
        public string Name { get; }

        /// <inheritdoc />
        public IViewsCollection Views => _views;

        /// <inheritdoc />
        public IRegionManager RegionManager { get; set; }

        /// <inheritdoc />
        public IRegionManager Add(object view)
        {
            return Add(view, null);
        }

        /// <inheritdoc />
        public IRegionManager Add(object view, string viewName)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            if (_views.Contains(view))
            {
                throw new InvalidOperationException("The view is already in region '" + Name + "'.");
            }

            if (!string.IsNullOrEmpty(viewName))
            {
                if (_named.ContainsKey(viewName))
                {
                    throw new InvalidOperationException("Region '" + Name + "' already has a view named '" + viewName + "'.");
                }

                _named[viewName] = view;
            }

            // Unlike Prism's Region, this stub does not set the RegionManager attached property on
            // the added view.
            _views.Add(view);
            return RegionManager;
        }

        /// <inheritdoc />
        public void Remove(object view)
        {
            if (!_views.Remove(view))
            {
                throw new ArgumentException("The view is not in region '" + Name + "'.", nameof(view));
            }

            foreach (var pair in new List<KeyValuePair<string, object>>(_named))
            {
                if (ReferenceEquals(pair.Value, view))
                {
                    _named.Remove(pair.Key);
                }
            }
        }

        /// <summary>
        /// The views keep insertion order; Prism's Views collection can be sorted through the
        /// region's SortComparison.
        /// </summary>
        private sealed class ViewsCollection : ObservableCollection<object>, IViewsCollection
        {
        }
    }
}
