/*
 * Adapter for conditional order balloons with a fixed title key and an order-dependent template.
 * Stop orders use the stop-order label template and all others use the limit-order one. The border
 * and label colour editors come from the order-balloon base.
 */
using GALVENO.Services.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class StopLimitOrderBallonAdapterViewModel : OrderBallonAdapterViewModel<ConditionalOrderBalloon>
    {
        public StopLimitOrderBallonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #region Properties

        protected override string KeyTitle
        {
            get { return "StopLimitOrderBallonProperty_Order"; }
        }

        #endregion

        #region Overrides

        protected override IBaloonTemplate GetTemplate()
        {
            // Model and its Order are dereferenced here, so both must be set before the template
            // is requested.
            return Model.Order.IsStopOrder
                ? TemplateService.GetTemplate().LabelsTemplates.StopOrder
                : TemplateService.GetTemplate().LabelsTemplates.LimitOrder;
        }

        #endregion
    }
}
