/*
 * Property adapter for stop-limit order balloons. It inherits the order balloon color items and
 * uses a fixed title.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class StopLimitOrderBalloonAdapterViewModel : OrderBalloonAdapterViewModel<ConditionalOrderBalloon>
    {
        public StopLimitOrderBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        protected override string KeyTitle
        {
            get { return "StopLimitOrderBallonProperty_Order"; }
        }

        protected override IBalloonTemplate GetTemplate()
        {
            // Reads Model on every call, so the model must be set first. A stop order takes its
            // defaults from the stop order labels template, and any other order from the limit
            // order template.
            return Model.Order.IsStopOrder ? TemplateService.GetTemplate().LabelsTemplates.StopOrder : TemplateService.GetTemplate().LabelsTemplates.LimitOrder;
        }
    }
}
