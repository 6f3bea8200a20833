// Stand-in for Prism.Wpf: Prism.Regions.RegionViewRegistry.
namespace Prism.Regions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.Practices.ServiceLocation;

    /// <summary>
    /// Keeps, per region name, the functions that make its views.
    /// </summary>
    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IServiceLocator _locator;
        private readonly Dictionary<string, List<Func<object>>> _registeredContent = new Dictionary<string, List<Func<object>>>();

        /// <summary>
        /// Creates the registry; view types are made through the locator.
        /// </summary>
        public RegionViewRegistry(IServiceLocator locator)
        {
            _locator = locator;
        }

        /// <inheritdoc />
        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        /// <inheritdoc />
        public IEnumerable<object> GetContents(string regionName)
        {
            return _registeredContent.TryGetValue(regionName, out var list)
                ? list.Select(getContent => getContent()).ToList()
                : new List<object>();
        }

        /// <inheritdoc />
        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            RegisterViewWithRegion(regionName, () => _locator.GetInstance(viewType));
        }

        /// <inheritdoc />
        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (!_registeredContent.TryGetValue(regionName, out var list))
            {
                list = new List<Func<object>>();
                _registeredContent[regionName] = list;
            }

            list.Add(getContentDelegate);
            // Handlers are held strongly here and an exception from one reaches the caller as it
            // is; Prism holds them weakly and wraps such an exception in a
            // ViewRegistrationException.
            ContentRegistered?.Invoke(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }
    }
}
