/*
 * Base for the balloon property adapters in this module. It adds font, line width and line color
 * items, each of which reads the balloon's own value when set and the template's value otherwise,
 * and then defers to the chart object adapter's Initialize. Subclasses add their own items first
 * and call this Initialize afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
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
    public abstract class BalloonObjectAdapterViewModel<TObject, TTemplate> : ChartObjectPropertyAdapterViewModel<TObject, TTemplate>
        where TObject : PriceLevelBalloonObject
        where TTemplate : IBalloonBaseTemplate
    {
        protected BalloonObjectAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }

        public override void Initialize()
        {
            // The editor limits line width to 1 through 10. A null value from the editor leaves
            // the model unchanged, and the int cast truncates a fractional value, so 3.9 is stored
            // as 3.
            var items = new List<ItemBase>
            {
                new FontPropertyItem(LocalizationRegistry, ()=>(Model.Font ?? Template.Font).ToFontModel(), value=>Model.Font = value.ToFontTemplate(), "ChartPropertiesConstants_Common_Font"),
                new NumericPropertyItem(LocalizationRegistry, ()=>(Model.LineWidth ?? Template.Line.Width), value=>{if(value.HasValue) Model.LineWidth = (int)value.Value;}, "ChartPropertiesConstants_Common_LineWidth"){MinValue = 1, MaxValue = 10},
                new ColorPropertyItem(LocalizationRegistry, ()=>(Model.LineColor ?? Template.Line.Color).ToModel(), value=>UpdateColor(value, c=>Model.LineColor = c), "ChartPropertiesConstants_Common_LineColor")
            };

            AddItems(items.ToArray());
            base.Initialize();
        }
    }
}
