/*
 * Exposes the four profit and loss colors of an AmalgamatePositionBalloon as editable property
 * items, each showing the balloon's own color or, when that is unset, the color from the position
 * template. The subclass supplies the title key and the template, and Initialize adds its items
 * before handing off to BalloonObjectAdapterViewModel, which adds the font and line entries.
 */
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public class AmalgamatePositionBalloonAdapterViewModel : BalloonObjectAdapterViewModel<AmalgamatePositionBalloon, IPositionTemplate>
    {
        public AmalgamatePositionBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        protected override string KeyTitle
        {
            get { return "PositionBallonProperty_Position"; }
        }

        protected override IPositionTemplate GetTemplate()
        {
            // Uses the same position labels template as PositionBalloonAdapterViewModel, so both
            // balloon kinds fall back to identical defaults.
            return TemplateService.GetTemplate().LabelsTemplates.PositionTemplate;
        }

        public override void Initialize()
        {
            // Each getter passes the template color to GetValueOrDefault, so a null override on
            // the model shows the template value; each setter goes through UpdateColor with a
            // lambda that stores the result in the model's own nullable color.
            var items = new List<ItemBase>
            {
                new ColorPropertyItem(LocalizationRegistry,() => Model.LossBorderColor.GetValueOrDefault(Template.LossBorderColor).ToModel(), value=>UpdateColor(value, c=>Model.LossBorderColor = c), "ChartPropertiesConstants_Trading_Position_LossBorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.LossLabelColor.GetValueOrDefault(Template.LossLabelColor).ToModel(), value => UpdateColor(value, c => Model.LossLabelColor = c), "ChartPropertiesConstants_Trading_Position_LossLabelColor"),
                new ColorPropertyItem(LocalizationRegistry,() => Model.ProfitBorderColor.GetValueOrDefault(Template.ProfitBorderColor).ToModel(), value=>UpdateColor(value, c=>Model.ProfitBorderColor = c), "ChartPropertiesConstants_Trading_Position_ProfitBorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.ProfitLabelColor.GetValueOrDefault(Template.ProfitLabelColor).ToModel(), value => UpdateColor(value, c => Model.ProfitLabelColor = c), "ChartPropertiesConstants_Trading_Position_ProfitLabelColor")
            };

            AddItems(items.ToArray());
            // Runs after AddItems, so these four color entries are added before the base class
            // adds its font and line entries.
            base.Initialize();
        }
    }
}
