/*
 * Provides the quick-list panel for chart indicators by reusing the generic algo quick list. It
 * supplies only its title key, its dialog view type and the indicator categorizer, which the
 * constructor hands to the base as its repository.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class IndicatorQuickListViewModel : AlgoQuickListViewModel<IIndicatorAdapter>
    {
        protected override string KeyTitle
        {
            get { return "Indicators_QuickList"; }
        }

        public override ViewType ViewType
        {
            get { return DialogViews.IndicatorQuickList; }
        }

        public IndicatorQuickListViewModel(ILocalizationRegistry localizationRegistry,
            IIndicatorCategorizer repository, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator, repository)
        {
        }
    }
}
