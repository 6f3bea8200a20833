/*
 * Supplies the terminal's default market view settings: after the base reset it fills the price,
 * arrow and closed-market colours from the injected colour set and picks filled Japanese
 * candlesticks at an hourly interval.
 */
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.Services;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public class TerminalMarketPropertyInfo : MarketPropertyInfo
    {
        /// <summary>
        /// Gets or sets the colors.
        /// </summary>
        /// <value>
        /// The colors.
        /// </value>
        [XmlIgnore]
        public CiColors Colors { private get; set; }

        /// <summary>
        /// Sets the default state of the class.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();

            // Colors must be assigned before SetDefaultState runs, since every colour here is read
            // from it; it is excluded from XML serialization and only this class can read it.
            PriceUpColor = new ColorModel(SerializationHelper.ToColor(Colors.PriceUpColor));
            PriceDownColor = new ColorModel(SerializationHelper.ToColor(Colors.PriceDownColor));


            ChartType = Charts.Enums.ChartType.JapaneseCandlesticksFilled;
            Interval = Charts.Services.Enums.PeriodType.Hour;

            ArrowUpColor = new ColorModel(SerializationHelper.ToColor(Colors.ArrowUpColor));
            ArrowDownColor = new ColorModel(SerializationHelper.ToColor(Colors.ArrowDownColor));
            ClosedMarketColor = new ColorModel(SerializationHelper.ToColor(Colors.ClosedMarketColor));
        }

    }
}
