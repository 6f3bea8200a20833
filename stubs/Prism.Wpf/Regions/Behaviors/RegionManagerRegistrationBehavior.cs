// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.RegionManagerRegistrationBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. In this stand-in RegionManager adds a new region to the manager found above its host, so there is nothing left to do once it exists.
    /// </summary>
    public class RegionManagerRegistrationBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "RegionManagerRegistration";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
