/*
 * Property adapter for the balloons of orders attached to a position. It reuses the order balloon
 * color, font and line items, and changes only how the title and the template are chosen.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class AttachedOrderBalloonAdapterViewModel : OrderBalloonAdapterViewModel<AttachedOrderBalloon>
    {
        private AttachedOrderBalloon _model;

        private const string LimitTitleKey = "AttachedOrderBallonProperty_LimitOrder";
        private const string StopTitleKey = "AttachedOrderBallonProperty_StopOrder";

        public AttachedOrderBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        public override AttachedOrderBalloon Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                // The title is recomputed each time a non-null model is assigned. Stop orders get
                // the stop key and all others get the limit key. Assigning null leaves the
                // previous title in place.
                if (_model != null)
                {
                    Title = GetString(_model.Order.IsStopOrder ? StopTitleKey : LimitTitleKey);
                }
            }
        }

        protected override IBalloonTemplate GetTemplate()
        {
            return TemplateService.GetTemplate().LabelsTemplates.AttachedOrder;
        }
    }
}
