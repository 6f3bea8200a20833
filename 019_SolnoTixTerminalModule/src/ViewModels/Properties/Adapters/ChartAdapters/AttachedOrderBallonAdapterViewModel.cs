/*
 * Adapts an attached-order balloon for the property editor. Setting Model stores the balloon and
 * picks a localized title from whether its order is a stop order. GetTemplate supplies the
 * attached-order label template, and the border and label colour editors come from the
 * order-balloon base.
 */
using System.Diagnostics.CodeAnalysis;
using GALVENO.Services.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class AttachedOrderBallonAdapterViewModel : OrderBallonAdapterViewModel<AttachedOrderBalloon>
    {
        #region Constants

        private const string LimitTitleKey = "AttachedOrderBallonProperty_LimitOrder";
        private const string StopTitleKey = "AttachedOrderBallonProperty_StopOrder";

        #endregion

        #region Fields

        private AttachedOrderBalloon _model;

        #endregion
     
        #region Constructors

        public AttachedOrderBallonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        #region Properties

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override AttachedOrderBalloon Model
        {
            get { return _model; }
            set
            {
                _model = value;
                if (_model != null)
                {
                    // The title is refreshed only when a non-null balloon is assigned, so
                    // assigning null keeps the previous title. A stop order gets the stop title
                    // key and any other order gets the limit title key.
                    Title = GetString(_model.Order.IsStopOrder ? StopTitleKey : LimitTitleKey, false);
                }
            }
        }

        #endregion

        #region Overrides

        protected override IBaloonTemplate GetTemplate()
        {
            // The template is fetched from the template service on each call rather than cached
            // here.
            return TemplateService.GetTemplate().LabelsTemplates.AttachedOrder;
        }

        #endregion
    }
}
