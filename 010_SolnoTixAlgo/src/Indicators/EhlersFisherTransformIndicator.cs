/*
 * Turns the chosen price into a Fisher-transformed oscillator. Each bar finds the highest and
 * lowest price over Period bars, normalises the price into that range, and blends it with the
 * previous val1. The blended value is clamped inside ±0.999, the log-ratio transform is applied,
 * and half of the previous Fisher value is added. val1 and Fisher both depend on their own earlier
 * values through All.Prev.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Ehlers Fisher Transform",
        "{DECAA03D-8735-4420-B8F9-94A4C7A188A5}",
        Format = "Ehlers Fisher Transform (%PriceType%,%Period%)" + "\r\n" + "Fisher = %fisher%, Signal = %SignalLine%", IsOverlay = false, Description =
            "\r\n" +
            "Ehlers Fisher Transform\r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "Introduced by John Elhers, the Fisher Transform is based on the article \"Using the Fisher Transform\" in the Novembe" +
            "r 2002 issue of Stocks and Commodities Magazine.\r\n" +
            "\r\n" +
            "It was designed to clearly define major price reversals with its rapid response time and sharp, distinct turning poin" +
            "ts. It is based on the assumption that prices do not have a Gaussian probability density function (PDF) (bell-shaped" +
            " curve movement), but that by normalizing price and applying the Fisher Transform you could create a nearly Gaussian" +
            " PDF.\r\n" +
            "\r\n" +
            "Interpretation\r\n" +
            "\r\n" +
            "Signals can be generated with pinpoint precision, according to Ehlers, by the crossover points of the Fisher and its" +
            " signal line.\r\n")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class EhlersFisherTransformIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        [Output("Fisher", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Fisher { get; set; }

        [Output("Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries SignalLine { get; set; }

        /// <summary>
        /// Unplotted working series that carries the blended, normalised price from bar to bar.
        /// </summary>
        public IIndicatorDataSeries val1 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            var Max = All.HHV(_price, index, Period);
            var Min = All.LLV(_price, index, Period);

            // The price is first mapped into -0.5..0.5 within the window's range and then blended
            // with the previous val1. If Max equals Min, the price counts as mid-range.
            val1[index] = 0.66 * (Max == Min ? 0 : (_price[index] - Min) / (Max - Min) - 0.5) + 0.67 * All.Prev(val1, index, 0);

            // Values beyond ±0.99 are pinned to ±0.999 so that (1 + valx) / (1 - valx) stays
            // positive and finite for the logarithm; at exactly 1 the denominator would be zero.
            // For example, a val1 of 1.2 becomes 0.999.
            double valx = If((val1[index] > 0.99), 0.999, If((val1[index] < -0.99), -0.999, val1[index]));

            // Example: valx 0.5 gives 0.5 * ln(1.5 / 0.5) = 0.5 * ln 3 ≈ 0.549, and half of the
            // previous Fisher value is added to that.
            Fisher[index] = 0.5 * Math.Log((1 + valx) / (1 - valx)) + 0.5 * All.Prev(Fisher, index, 0);

            SignalLine[index] = Fisher[index + 1];
        }
    }
}
