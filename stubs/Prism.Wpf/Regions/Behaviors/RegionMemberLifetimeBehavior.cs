// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.RegionMemberLifetimeBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. The stand-in regions have no active views to deactivate (no part activates one), so this does nothing.
    /// </summary>
    public class RegionMemberLifetimeBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "RegionMemberLifetimeBehavior";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
