// Stand-in for Prism.Wpf: Prism.Regions.Behaviors.AutoPopulateRegionBehavior.
namespace Prism.Regions.Behaviors
{
    /// <summary>
    /// Fills a new region with the views registered for its name, and adds views registered later.
    /// </summary>
    public class AutoPopulateRegionBehavior : RegionBehavior
    {
        /// <summary>
        /// The key of the behavior in the behavior factory.
        /// </summary>
        public const string BehaviorKey = "AutoPopulate";

        private readonly IRegionViewRegistry _regionViewRegistry;

        /// <summary>
        /// Creates the behavior.
        /// </summary>
        public AutoPopulateRegionBehavior(IRegionViewRegistry regionViewRegistry)
        {
            _regionViewRegistry = regionViewRegistry;
        }

        /// <inheritdoc />
        protected override void OnAttach()
        {
            foreach (var view in _regionViewRegistry.GetContents(Region.Name))
            {
                Region.Add(view);
            }

            _regionViewRegistry.ContentRegistered += (sender, e) =>
            {
                if (e.RegionName == Region.Name)
                {
                    Region.Add(e.GetView());
                }
            };
        }
    }
}
