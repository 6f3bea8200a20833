/*
 * Dialog view model for adding an indicator: it ties indicator adapters and the indicator
 * categorizer to the shared algorithm-selection base, and it supplies its own title localization
 * key and dialog view type.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class AddIndicatorViewModel : SelectAlgorithmViewModel<IIndicatorAdapter>
    {
        internal const string TitleKey = "AddIndicator_Title";

        protected override string KeyTitle => TitleKey;
        public override ViewType ViewType => DialogViews.AddIndicator;

        public AddIndicatorViewModel(IIndicatorCategorizer repository, ILocalizationRegistry registry, IEventAggregator aggregator)
            : base(repository, registry, aggregator, "Indicator")
        {
        }
    }
}
