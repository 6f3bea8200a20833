/*
 * Property adapter for price alert balloons, adding border and label color items to the common
 * balloon font and line items. Unlike the order and position adapters, it takes its defaults from
 * the trade template's PriceAlert entry, and it uses a smaller dialog.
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
    public class PriceAlertBalloonAdapterViewModel : BalloonObjectAdapterViewModel<PriceAlertObject, IBalloonTemplate>
    {
        public PriceAlertBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            // The dialog opens 400 wide and cannot shrink below that width; its height is 300.
            DialogWidth = 400;
            DialogMinWidth = 400;
            DialogHeight = 300;
        }

        protected override IBalloonTemplate GetTemplate()
        {
            return TemplateService.GetTradeTemplate().PriceAlert;
        }

        protected override string KeyTitle
        {
            get { return "AlertBallonProperty_Title"; }
        }

        public override void Initialize()
        {
            // An unset model color shows the alert template's color. A chosen color is written to
            // the model through UpdateColor, and these items are added before base.Initialize adds
            // the font and line items.
            var items = new List<ItemBase>
            {
                new ColorPropertyItem(LocalizationRegistry, () => Model.BorderColor.GetValueOrDefault(Template.BorderColor).ToModel(), value => UpdateColor(value, c => Model.BorderColor = c), "ChartPropertiesConstants_Common_BorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.LabelColor.GetValueOrDefault(Template.LabelColor).ToModel(), value => UpdateColor(value, c => Model.LabelColor = c), "ChartPropertiesConstants_Common_LabelColor")
            };

            AddItems(items.ToArray());
            base.Initialize();
        }
    }
}
