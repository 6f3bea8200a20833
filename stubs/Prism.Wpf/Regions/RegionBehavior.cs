// Stand-in for Prism.Wpf: Prism.Regions.RegionBehavior.
namespace Prism.Regions
{
    using System;

    /// <summary>
    /// Base of region behaviors: attaches once, after the region is set.
    /// </summary>
    public abstract class RegionBehavior : IRegionBehavior
    {
        private IRegion _region;

        /// <inheritdoc />
        public IRegion Region
        {
            get => _region;
            set
            {
                if (IsAttached)
                {
                    throw new InvalidOperationException("The region cannot change once the behavior is attached.");
                }

                _region = value;
            }
        }

        /// <summary>
        /// Gets whether the behavior is attached.
        /// </summary>
        public bool IsAttached { get; private set; }

        /// <inheritdoc />
        public void Attach()
        {
            if (_region == null)
            {
                throw new InvalidOperationException("The region must be set before the behavior is attached.");
            }

            IsAttached = true;
            OnAttach();
        }

        /// <summary>
        /// Starts the behaviour on <see cref="Region"/>.
        /// </summary>
        protected abstract void OnAttach();
    }
}
