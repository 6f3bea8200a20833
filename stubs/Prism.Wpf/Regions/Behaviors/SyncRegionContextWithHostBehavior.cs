// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.SyncRegionContextWithHostBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. The stand-in regions carry no region context (no part uses one), so this does nothing.
    /// </summary>
    public class SyncRegionContextWithHostBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "SyncRegionContextWithHost";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
