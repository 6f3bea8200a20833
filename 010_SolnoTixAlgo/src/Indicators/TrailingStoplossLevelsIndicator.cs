/*
 * Computes trailing stop levels for long and short positions from volatility. The long stop is the
 * highest high of Pds1 bars minus Mult times ATR, then the highest of those preliminary values
 * over Pds2 bars. The stop therefore holds a raised level until that value leaves the window. The
 * short stop mirrors this with lowest lows and added ATR. The preliminary values are stored in
 * series so the window functions can scan them.
 */
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Trailing Stoploss Levels (Volatility-Based)", "{80f5efa5-af3b-4e2e-a438-6d107a88d94d}", IsOverlay = true, Format = "Trailing Stoploss Levels (Volatility) (%Pds1%,%Mult%,%Pds2%)\n" +
"Long Stop = %ActualStopLong%, Short Stop = %ActualStopShort% ", Description = @"
Trailing Stoploss Levels (Volatility-Based)

Overview

The Trailing Stoploss Levels (Volatility-Based) indicator is based from Chande & Kroll's The New Technical Trader, p.167, 'Volatility-Based Trailing Stops'.

The Trailing Stoploss Levels (Volatility-Based) indicator trails (or follows) above and below price based on its position respective to the price. It can be set to trail above or below prices based on volatility. Volatility-related settings are available to allow the user fine-tuning of the indicator.

Interpretation

Trailing Stoploss levels, either volatility-based or pip-based, have become very popular with traders as a non-emotional exit strategy for their trading methodology. Trailing Stoplosses help to remove the emotion usually involved with exiting trades thereby helping the user to better control their risk.

In a long position, the trailing stoploss level trails (or follows) below price and ratches itself higher as prices rise. Conversely, in a short position, the trailing stoploss level trails (or follows) above price and ratches itself lower as prices fall. However, if price retreats back towards the trailing stoploss level the trailing stoploss level will remain at its previous level never backing away from price thus helping to protect potential profits or limit loss. A long trade exit is signaled when price crosses back below the trailing stoploss level. A short trade exit is signaled when price crosses back above the trailing stoploss level.
")]
    public class TrailingStoplossLevelsIndicator : Indicator
    {
        // Pds1 sets both the ATR period and the high/low lookback used for the preliminary stops.
        [Parameter("ATR Lookback", ParameterType.Integer, DefaultValue = 10, MinValue = 2, MaxValue = 9999)]
        public int Pds1 { get; set; }

        [Parameter("ATR Multiplier", ParameterType.Double, DefaultValue = 3, MinValue = 1, MaxValue = 20)]
        public double Mult { get; set; }

        // Pds2 is the window over the preliminary stops, which sets how long a stop level is held.
        [Parameter("Period Lookback", ParameterType.Integer, DefaultValue = 20, MinValue = 2, MaxValue = 9999)]
        public int Pds2 { get; set; }

        [Output("(Long Stoploss)", Thickness = 1, Color = OutputColor.Blue, Style = LineStyle.Dot)]
        public IIndicatorDataSeries ActualStopLong { get; set; }

        [Output("(Short Stoploss)", Thickness = 1, Color = OutputColor.Red, Style = LineStyle.Dot)]
        public IIndicatorDataSeries ActualStopShort { get; set; }

        // These are unplotted series. Each must be written at index before the HHV or LLV over it
        // is read on the next line, because that window includes the current index.
        public IIndicatorDataSeries PrelimStopLong { get; set; }
        public IIndicatorDataSeries PrelimStopShort { get; set; }

        private AverageTrueRangeIndicator _atrIndicator;

        IDataSeries _h;
        IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = this.CreateSeries(DataSeriesType.High);
            _l = this.CreateSeries(DataSeriesType.Low);

            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>((ind) => {
                ind.Period = this.Pds1;
                ind.SmoothingType = SmoothingType.Wilders;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Example: a highest high of 1.2100, ATR 0.0020 and Mult 3 give a preliminary long
            // stop of 1.2100 − 0.0060 = 1.2040.
            PrelimStopLong[index] = All.HHV(_h, index, Pds1) - _atrIndicator.ATR[index] * Mult;
            // Taking the maximum over Pds2 bars means a lower preliminary value cannot pull the
            // stop down while a higher one is still in the window.
            ActualStopLong[index] = All.HHV(PrelimStopLong, index, Pds2);

            // This mirrors the long side: the lowest low of Pds1 bars plus Mult × ATR. The lowest
            // of those values over Pds2 bars becomes the short stop.
            PrelimStopShort[index] = All.LLV(_l, index, Pds1) + _atrIndicator.ATR[index] * Mult;
            ActualStopShort[index] = All.LLV(PrelimStopShort, index, Pds2);
        }
    }
}
