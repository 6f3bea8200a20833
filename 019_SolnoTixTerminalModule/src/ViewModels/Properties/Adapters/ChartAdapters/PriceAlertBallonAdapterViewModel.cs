/*
 * Property dialog adapter for a price alert balloon on a chart, with border and label color
 * editors. When the alert object has no color of its own, each editor shows the matching color
 * from the trade template's PriceAlert entry.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using GALVENO.Services.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class PriceAlertBallonAdapterViewModel : BalloonObjectAdapterViewModel<PriceAlertObject, IBaloonTemplate>
    {
        // ------------------------------------------------------------------------

        #region Constructors

        public PriceAlertBallonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
            // The dialog is fixed at 400 wide, with the minimum width equal, and 300 high.
            this.DialogWidth = 400;
            DialogMinWidth = 400;
            DialogHeight = 300;
        }

        #endregion
        // ------------------------------------------------------------------------
        #region Overrides

        protected override IBaloonTemplate GetTemplate()
        {
            // Default colors come from the PriceAlert member of the trade template.
            return TemplateService.GetTradeTemplate().PriceAlert;
        }
        

        #endregion

        protected override string KeyTitle
        {
            get { return "AlertBallonProperty_Title"; }
        }

        #region Overrides of TemplateAdapterViewModel

        public override void Initialize()
        {
            // Each getter prefers the model's own color and falls back to the template's. Each
            // setter routes through UpdateColor to write the model property. The items are added
            // before base.Initialize runs.
            AddItems(new ColorPropertyItem(LocalizationRegistry,
                                             () => Model.BorderColor.HasValue
                                                       ? Model.BorderColor.Value.ToModel()
                                                       : Template.BorderColor.ToModel(),
                                             value => UpdateColor(value, c => Model.BorderColor = c),
                                             "ChartPropertiesConstants_Common_BorderColor"),
                       new ColorPropertyItem(LocalizationRegistry,
                                             () => Model.LabelColor.HasValue
                                                       ? Model.LabelColor.Value.ToModel()
                                                       : Template.LabelColor.ToModel(),
                                             value => UpdateColor(value, c => Model.LabelColor = c),
                                             "ChartPropertiesConstants_Common_LabelColor"));
           

            base.Initialize();
        }

        #endregion
    }
}
