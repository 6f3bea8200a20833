// Stand-in for Prism.Wpf: Prism.Regions.RegionAdapterBase<T>.
namespace Prism.Regions
{
    using System;
    using System.Windows;

    /// <summary>
    /// Makes the region, lets the subclass hook it to the control, and attaches the default region
    /// behaviors from the behavior factory.
    /// </summary>
    public abstract class RegionAdapterBase<T> : IRegionAdapter
        where T : class
    {
        /// <summary>
        /// Creates the adapter.
        /// </summary>
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        /// <summary>
        /// Gets the factory of the default region behaviors.
        /// </summary>
        protected IRegionBehaviorFactory RegionBehaviorFactory { get; }

        /// <inheritdoc />
        public IRegion Initialize(object regionTarget, string regionName)
        {
            var target = regionTarget as T;
            if (target == null)
            {
                throw new InvalidOperationException("The adapter " + GetType().Name + " cannot adapt a " + regionTarget?.GetType().Name + ".");
            }

            var region = new Region(regionName);
            Adapt(region, target);

            if (RegionBehaviorFactory != null)
            {
                foreach (var key in RegionBehaviorFactory)
                {
                    var behavior = RegionBehaviorFactory.CreateFromKey(key);
                    if (behavior is IHostAwareRegionBehavior hostAware)
                    {
                        hostAware.HostControl = regionTarget as DependencyObject;
                    }

                    behavior.Region = region;
                    behavior.Attach();
                }
            }

            return region;
        }

        /// <summary>
        /// Shows the region's views in the control.
        /// </summary>
        protected abstract void Adapt(IRegion region, T regionTarget);
    }
}
