/*
 * Produces the Fisher transform line and a signal line from a chosen price. On each bar,
 * OnCalculate places price within its Period-bar high-low range and blends that with the previous
 * bar into val1. It clamps the result just inside -1..1 and feeds it through the log formula,
 * again adding half of the previous Fisher value. Both val1 and Fisher carry state from bar to bar
 * through All.Prev, so each bar's result depends on every earlier bar.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Ehlers Fisher Transform", "{DECAA03D-8735-4420-B8F9-94A4C7A188A5}",
    Format = "Ehlers Fisher Transform (%PriceType%,%Period%)\nFisher = %fisher%, Signal = %SignalLine%",
    IsOverlay = false,
    Description = @"
Ehlers Fisher Transform

Overview

Introduced by John Elhers, the Fisher Transform is based on the article ""Using the Fisher Transform"" in the November 2002 issue of Stocks and Commodities Magazine.

It was designed to clearly define major price reversals with its rapid response time and sharp, distinct turning points. It is based on the assumption that prices do not have a Gaussian probability density function (PDF) (bell-shaped curve movement), but that by normalizing price and applying the Fisher Transform you could create a nearly Gaussian PDF.

Interpretation

Signals can be generated with pinpoint precision, according to Ehlers, by the crossover points of the Fisher and its signal line.
")]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class EhlersFisherTransformIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price Type", DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType PriceType { get; set; }

        [Output("Fisher", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Fisher { get; set; }

        [Output("Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries SignalLine { get; set; }

        /// <summary>
        /// Not an output. It holds the smoothed range position so the next bar can read it through
        /// All.Prev.
        /// </summary>
        public IIndicatorDataSeries val1 { get; set; }

        protected override void OnInitialize()
        {
            _price = this.CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Range of the chosen price over the last Period bars, feeding the position
            // calculation below.
            var high = All.HHV(_price, index, this.Period);
            var low = All.LLV(_price, index, this.Period);

            // 0.66 * (position in range - 0.5) + 0.67 * previous value. On the first bar the
            // previous value falls back to 0. A flat range (high == low) counts as mid-range.
            val1[index] = .66 * (high == low ? 0d : (_price[index] - low) / (high - low) - .5) + .67 * All.Prev(val1, index, 0d);

            // Clamped to ±0.999 once past ±0.99. At exactly 1 the log below would divide by zero,
            // and beyond 1 its argument turns negative.
            var x = If(val1[index] > .99, .999, If(val1[index] < -.99, -.999, val1[index]));

            // For x = 0.5 and a previous Fisher of 0, this gives 0.5 * ln(1.5 / 0.5) = 0.5 * ln 3
            // ≈ 0.549.
            Fisher[index] = .5 * System.Math.Log((1 + x) / (1 - x)) + .5 * All.Prev(Fisher, index, 0d);

            SignalLine[index] = Fisher[index + 1];
        }
    }
}
