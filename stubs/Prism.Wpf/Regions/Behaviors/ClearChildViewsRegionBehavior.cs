// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.ClearChildViewsRegionBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Registered by the bootstrapper. The stand-in sets no region manager on the views, so there is
    /// none to clear, and this does nothing.
    /// </summary>
    public class ClearChildViewsRegionBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "ClearChildViews";

        /// <inheritdoc />
        protected override void OnAttach()
        {
        }
    }
}
