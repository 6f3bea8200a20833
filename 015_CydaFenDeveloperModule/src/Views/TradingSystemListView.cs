using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's list of trading systems. Everything shown comes from the view model set as its data context.
    /// </summary>
    public class TradingSystemListView : AlgorithmListView
    {
        public TradingSystemListView(TradingSystemListViewModel model)
            : base(model)
        {
        }
    }
}
