using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's list of indicators. Everything shown comes from the view model set as its data context.
    /// </summary>
    public class IndicatorListView : AlgorithmListView
    {
        public IndicatorListView(IndicatorListViewModel model)
            : base(model)
        {
        }
    }
}
