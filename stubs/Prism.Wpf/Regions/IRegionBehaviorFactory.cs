// Stand-in for Prism.Wpf: Prism.Regions.IRegionBehaviorFactory.
namespace Prism.Regions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The default region behaviors, by key; every new region gets one of each.
    /// </summary>
    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        /// <summary>
        /// Adds a behavior type under the key unless the key is taken.
        /// </summary>
        void AddIfMissing(string behaviorKey, Type behaviorType);

        /// <summary>
        /// Tells whether the key is registered.
        /// </summary>
        bool ContainsKey(string behaviorKey);

        /// <summary>
        /// Makes the behavior registered under the key.
        /// </summary>
        IRegionBehavior CreateFromKey(string key);
    }
}
