// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.DelayedRegionCreationBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. In this stand-in RegionManager.UpdateRegions, and the host's Loaded event, make the region, so there is nothing left to do once it exists.
    /// </summary>
    public class DelayedRegionCreationBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "DelayedRegionCreation";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
