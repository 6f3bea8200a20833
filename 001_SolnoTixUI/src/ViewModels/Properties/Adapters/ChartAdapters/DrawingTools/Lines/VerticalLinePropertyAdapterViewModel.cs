/*
 * Gives a vertical line a single date item, added before the chart-line base's items, with
 * defaults from the vertical-line entry in the chart-line templates. Unlike the other line
 * editors, it adds no alert items.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    public class VerticalLinePropertyAdapterViewModel : ChartLinePropertyAdapterViewModel<VerticalLine, IChartLineWithBalloonTemplate>
    {
        private const string DateKey = "VerticalLineProperty_Date";

        public VerticalLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        { }

        protected override IChartLineWithBalloonTemplate GetTemplate()
        {
            return Templates.ChartLines.VerticalLine;
        }

        protected override string GroupTitleKey
        {
            get
            {
                return "ChartPropertiesConstants_ChartObjects_VerticalLine";                
            }
        }

        public override void Initialize()
        {
            // The setter writes Model.Date directly, with no null check or range.
            AddItems(new ItemBase[]
                {
                    new DateTimePropertyItem(LocalizationRegistry, () => Model.Date, value => Model.Date = value, DateKey)
                });

            base.Initialize();
        }
    }
}
