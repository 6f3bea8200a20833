// Stand-in for Prism.Wpf: Prism.Regions.RegionManager.
namespace Prism.Regions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using Microsoft.Practices.ServiceLocation;

    /// <summary>
    /// Holds regions by name. Its attached properties mark an element as a region host
    /// (RegionName) and give a tree its manager (RegionManager); <see cref="UpdateRegions"/> makes a
    /// region for each marked element that has a manager above it, through the adapter the
    /// <see cref="RegionAdapterMappings"/> give for the element's type.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// The name of the region an element hosts.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        /// <summary>
        /// The region manager of an element and the elements below it.
        /// </summary>
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private static readonly List<WeakReference> PendingHosts = new List<WeakReference>();

        private readonly RegionCollection _regions;

        /// <summary>
        /// Creates an empty region manager.
        /// </summary>
        public RegionManager()
        {
            _regions = new RegionCollection(this);
        }

        /// <inheritdoc />
        public IRegionCollection Regions => _regions;

        /// <summary>
        /// Marks an element as the host of the named region.
        /// </summary>
        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        /// <summary>
        /// Gets the name of the region an element hosts.
        /// </summary>
        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        /// <summary>
        /// Gives an element and the elements below it a region manager.
        /// </summary>
        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        /// <summary>
        /// Gets the region manager set on the element itself.
        /// </summary>
        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        /// <summary>
        /// Makes the regions of the marked elements that now have a region manager above them.
        /// </summary>
        public static void UpdateRegions()
        {
            List<DependencyObject> hosts;
            lock (PendingHosts)
            {
                PendingHosts.RemoveAll(w => !w.IsAlive);
                hosts = PendingHosts.Select(w => w.Target).OfType<DependencyObject>().ToList();
            }

            foreach (var host in hosts)
            {
                TryCreateRegion(host);
            }
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            lock (PendingHosts)
            {
                PendingHosts.Add(new WeakReference(d));
            }

            // An element that loads later (a template, a window shown afterwards) gets its region then.
            if (d is FrameworkElement element)
            {
                element.Loaded += (sender, args) => TryCreateRegion((DependencyObject)sender);
            }
        }

        private static void TryCreateRegion(DependencyObject host)
        {
            lock (PendingHosts)
            {
                if (!PendingHosts.Any(w => ReferenceEquals(w.Target, host)))
                {
                    return;
                }
            }

            var regionName = GetRegionName(host);
            var manager = FindRegionManager(host);
            if (string.IsNullOrEmpty(regionName) || manager == null)
            {
                return;
            }

            var mappings = ServiceLocator.Current.GetInstance<RegionAdapterMappings>();
            var region = mappings.GetMapping(host.GetType()).Initialize(host, regionName);
            manager.Regions.Add(region);

            lock (PendingHosts)
            {
                PendingHosts.RemoveAll(w => ReferenceEquals(w.Target, host) || !w.IsAlive);
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            while (element != null)
            {
                var manager = GetRegionManager(element);
                if (manager != null)
                {
                    return manager;
                }

                element = LogicalTreeHelper.GetParent(element)
                    ?? ((element is Visual) ? VisualTreeHelper.GetParent(element) : null);
            }

            return null;
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager _owner;
            private readonly List<IRegion> _regions = new List<IRegion>();

            public RegionCollection(RegionManager owner)
            {
                _owner = owner;
            }

            public IRegion this[string regionName]
            {
                get
                {
                    var region = _regions.FirstOrDefault(r => r.Name == regionName);
                    if (region == null)
                    {
                        throw new KeyNotFoundException("The region manager does not contain the " + regionName + " region.");
                    }

                    return region;
                }
            }

            public void Add(IRegion region)
            {
                if (region.Name == null)
                {
                    throw new InvalidOperationException("A region needs a name to be added to a region manager.");
                }

                if (ContainsRegionWithName(region.Name))
                {
                    throw new ArgumentException("Region with the given name is already registered: " + region.Name);
                }

                region.RegionManager = _owner;
                _regions.Add(region);
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return _regions.Any(r => r.Name == regionName);
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return _regions.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
