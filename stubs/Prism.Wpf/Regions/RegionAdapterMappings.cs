// Stand-in for Prism.Wpf: Prism.Regions.RegionAdapterMappings.
namespace Prism.Regions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The adapter for each control type; a control uses the mapping of its nearest base type.
    /// </summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        /// <summary>
        /// Sets the adapter of a control type.
        /// </summary>
        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (_mappings.ContainsKey(controlType))
            {
                throw new InvalidOperationException("A region adapter is already registered for " + controlType.Name + ".");
            }

            _mappings[controlType] = adapter;
        }

        /// <summary>
        /// Gets the adapter for a control type or its nearest mapped base type.
        /// </summary>
        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
            {
                if (_mappings.TryGetValue(type, out var adapter))
                {
                    return adapter;
                }
            }

            throw new KeyNotFoundException("No region adapter is registered for " + controlType.Name + ".");
        }
    }
}
