/*
 * Property adapter for position balloons that exposes four colour editors: border and label
 * colours for a losing position and for a profitable one. The title comes from KeyTitle and the
 * template is the position template from the label templates. Each editor shows the balloon's own
 * colour or, when that is null, the template's, and writes changes back through UpdateColor.
 */
using GALVENO.Services.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class PositionBallonAdapterViewModel : BalloonObjectAdapterViewModel<PositionBalloon, IPositionTemplate>
    {
        #region Constructors

        public PositionBallonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        #region Overrides

        protected override string KeyTitle
        {
            get { return "PositionBallonProperty_Position"; }
        }

        protected override IPositionTemplate GetTemplate()
        {
            return TemplateService.GetTemplate().LabelsTemplates.PositionTemplate;
        }

        public override void Initialize()
        {
            // The four items are added before base.Initialize in this order: loss border, loss
            // label, profit border, profit label.
            AddItems(
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.LossBorderColor ?? Template.LossBorderColor).ToModel(),
                    value => UpdateColor(value, c => Model.LossBorderColor = c),
                    "ChartPropertiesConstants_Trading_Position_LossBorderColor"),
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.LossLabelColor ?? Template.LossLabelColor).ToModel(),
                    value => UpdateColor(value, c => Model.LossLabelColor = c),
                    "ChartPropertiesConstants_Trading_Position_LossLabelColor"),
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.ProfitBorderColor ?? Template.ProfitBorderColor).ToModel(),
                    value => UpdateColor(value, c => Model.ProfitBorderColor = c),
                    "ChartPropertiesConstants_Trading_Position_ProfitBorderColor"),
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.ProfitLabelColor ?? Template.ProfitLabelColor).ToModel(),
                    value => UpdateColor(value, c => Model.ProfitLabelColor = c),
                    "ChartPropertiesConstants_Trading_Position_ProfitLabelColor"));

            base.Initialize();
        }

        #endregion
    }
}
