/*
 * Lets the user edit the loss and profit border and label colors of a PositionBalloon, falling
 * back to the position labels template wherever the balloon has no color of its own. KeyTitle and
 * GetTemplate tell the base class which title and defaults to use. Initialize adds the four color
 * items before BalloonObjectAdapterViewModel adds the font and line settings.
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
    public class PositionBalloonAdapterViewModel : BalloonObjectAdapterViewModel<PositionBalloon, IPositionTemplate>
    {

        public PositionBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        protected override string KeyTitle
        {
            get { return "PositionBallonProperty_Position"; }
        }

        protected override IPositionTemplate GetTemplate()
        {
            // The defaults come from the position template within the labels templates, the same
            // source AmalgamatePositionBalloonAdapterViewModel uses.
            return TemplateService.GetTemplate().LabelsTemplates.PositionTemplate;
        }

        public override void Initialize()
        {
            // Loss and profit each get a border color and a label color. A getter shows the model
            // value when it has one and the template value otherwise, and a setter stores the
            // chosen color on the model through UpdateColor.
            var items = new List<ItemBase>
            {
                new ColorPropertyItem(LocalizationRegistry,() => Model.LossBorderColor.GetValueOrDefault(Template.LossBorderColor).ToModel(), value=>UpdateColor(value, c=>Model.LossBorderColor = c), "ChartPropertiesConstants_Trading_Position_LossBorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.LossLabelColor.GetValueOrDefault(Template.LossLabelColor).ToModel(), value => UpdateColor(value, c => Model.LossLabelColor = c), "ChartPropertiesConstants_Trading_Position_LossLabelColor"),
                new ColorPropertyItem(LocalizationRegistry,() => Model.ProfitBorderColor.GetValueOrDefault(Template.ProfitBorderColor).ToModel(), value=>UpdateColor(value, c=>Model.ProfitBorderColor = c), "ChartPropertiesConstants_Trading_Position_ProfitBorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.ProfitLabelColor.GetValueOrDefault(Template.ProfitLabelColor).ToModel(), value => UpdateColor(value, c => Model.ProfitLabelColor = c), "ChartPropertiesConstants_Trading_Position_ProfitLabelColor")
            };

            AddItems(items.ToArray());
            base.Initialize();
        }
    }
}
