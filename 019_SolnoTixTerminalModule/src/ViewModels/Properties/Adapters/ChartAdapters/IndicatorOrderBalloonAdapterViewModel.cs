/*
 * Exposes the border and label colors of an indicator order balloon on a chart as editable color
 * items. Each item shows the balloon's own color when one is set. Otherwise it shows the color
 * from the IndicatorOrder entry of the current template's labels templates, so an unset override
 * displays the template default.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class IndicatorOrderBalloonAdapterViewModel : BalloonObjectAdapterViewModel<IndicatorOrderBalloon, IBalloonTemplate>
    {
        #region Overrides

        protected override string KeyTitle => "IndicatorOrderProperty_Title";

        #endregion

        #region Constructors

        public IndicatorOrderBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        #region Methods

        protected override IBalloonTemplate GetTemplate()
        {
            return TemplateService.GetTemplate().LabelsTemplates.IndicatorOrder;
        }

        public override void Initialize()
        {
            // Edits are written only to the balloon, through UpdateColor, and never to the
            // template. For example, while BorderColor is null the item shows the template's
            // border color; once the user picks a color, Model.BorderColor is set and takes over.
            // Both items are added before base.Initialize runs.
            AddItems(
                new ColorPropertyItem(LocalizationRegistry,
                () => Model.BorderColor.HasValue ? Model.BorderColor.Value.ToModel() : Template.BorderColor.ToModel(),
                value => UpdateColor(value, c => Model.BorderColor = c),
                "ChartPropertiesConstants_Common_BorderColor"),

                 new ColorPropertyItem(LocalizationRegistry,
                () => Model.LabelColor.HasValue ? Model.LabelColor.Value.ToModel() : Template.LabelColor.ToModel(),
                value => UpdateColor(value, c => Model.LabelColor = c),
                "ChartPropertiesConstants_Common_LabelColor")
                );
            base.Initialize();
        }
        #endregion
    }
}
