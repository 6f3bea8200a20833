/*
 * Shared base for order balloon adapters. It adds border and label color items on top of the
 * common balloon font and line items and uses a plain balloon template. Subclasses decide the
 * title and which template supplies the default colors.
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
    public abstract class OrderBalloonAdapterViewModel<T> : BalloonObjectAdapterViewModel<T, IBalloonTemplate> where T : OrderBalloon
    {
        protected OrderBalloonAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            
        }

        public override void Initialize()
        {
            // A null border or label color on the model shows the template's color, and editing
            // writes an override back through UpdateColor. These items are added before
            // base.Initialize adds the font and line entries.
            var items = new List<ItemBase>
            {
                new ColorPropertyItem(LocalizationRegistry, () => Model.BorderColor.GetValueOrDefault(Template.BorderColor).ToModel(), value => UpdateColor(value, c=>Model.BorderColor = c), "ChartPropertiesConstants_Common_BorderColor"),
                new ColorPropertyItem(LocalizationRegistry, () => Model.LabelColor.GetValueOrDefault(Template.LabelColor).ToModel(), value => UpdateColor(value, c => Model.LabelColor = c), "ChartPropertiesConstants_Trading_LabelColor"),
            };

            AddItems(items.ToArray());
            base.Initialize();
        }
    }
}
