// Stand-in for Prism.Wpf: Prism.Regions.RegionBehaviorFactory.
namespace Prism.Regions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Microsoft.Practices.ServiceLocation;

    /// <summary>
    /// Keeps the default behavior types in the order added and makes them through the container.
    /// </summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// Keys enumerate in the order they were added.
        /// </summary>
        private readonly List<KeyValuePair<string, Type>> _registeredBehaviors = new List<KeyValuePair<string, Type>>();

        /// <summary>
        /// Creates the factory.
        /// </summary>
        public RegionBehaviorFactory(IServiceLocator serviceLocator)
        {
            _serviceLocator = serviceLocator;
        }

        /// <inheritdoc />
        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            // This stub has no null checks. A null type ends in a NullReferenceException, and a
            // null key is stored. Prism's RegionBehaviorFactory throws ArgumentNullException for
            // either.
            if (!typeof(IRegionBehavior).IsAssignableFrom(behaviorType))
            {
                throw new ArgumentException(behaviorType.Name + " is not an IRegionBehavior.", nameof(behaviorType));
            }

            if (!ContainsKey(behaviorKey))
            {
                _registeredBehaviors.Add(new KeyValuePair<string, Type>(behaviorKey, behaviorType));
            }
        }

        /// <inheritdoc />
        public bool ContainsKey(string behaviorKey)
        {
            return _registeredBehaviors.Exists(p => p.Key == behaviorKey);
        }

        /// <inheritdoc />
        public IRegionBehavior CreateFromKey(string key)
        {
            var pair = _registeredBehaviors.Find(p => p.Key == key);
            if (pair.Key == null)
            {
                throw new ArgumentException("No region behavior is registered under " + key + ".", nameof(key));
            }

            return (IRegionBehavior)_serviceLocator.GetInstance(pair.Value);
        }

        /// <inheritdoc />
        public IEnumerator<string> GetEnumerator()
        {
            return _registeredBehaviors.ConvertAll(p => p.Key).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
