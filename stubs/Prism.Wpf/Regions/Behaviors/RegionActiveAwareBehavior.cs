// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.RegionActiveAwareBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. The stand-in regions have no active views (no part activates one), so this does nothing.
    /// </summary>
    public class RegionActiveAwareBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "ActiveAware";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
