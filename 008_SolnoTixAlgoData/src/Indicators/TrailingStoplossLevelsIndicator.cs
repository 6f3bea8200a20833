/*
 * Builds long and short stop levels from the bar highs and lows and a child Average True Range
 * indicator. Each bar first sets a preliminary stop on each side. For the long side this is the
 * All.HHV of highs minus Mult × ATR, and for the short side the All.LLV of lows plus Mult × ATR.
 * It then takes All.HHV or All.LLV of those preliminary series over Pds2 bars as the plotted stop.
 */
using SolnoTix.Algo;

using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator(
      "Trailing Stoploss Levels (Volatility-Based)",
      "{80f5efa5-af3b-4e2e-a438-6d107a88d94d}",
      Format = "Trailing Stoploss Levels (Volatility) (%Pds1%,%Mult%,%Pds2%)\nLong Stop = %ActualStopLong%, Short Stop = %ActualStopShort% ",
      IsOverlay = true,
      Description = @"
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
        #region Variables

        // ATR child created with period Pds1 and Wilders smoothing. Its value at the current bar
        // is read twice per bar, once for each side.
        private AverageTrueRangeIndicator _atrIndicator;
        private IDataSeries _h;
        private IDataSeries _l;

        #endregion

        #region Parameters

        // Pds1 serves both as the ATR period and as the lookback of All.HHV over highs and All.LLV
        // over lows.
        [Parameter("ATR Lookback", ParameterType.Integer, DefaultValue = 10, MinValue = 2, MaxValue = 9999)]
        public int Pds1 { get; set; }


        [Parameter("ATR Multiplier", ParameterType.Double, DefaultValue = 3, MinValue = 1, MaxValue = 20)]
        public double Mult { get; set; }

        [Parameter("Period Lookback", ParameterType.Integer, DefaultValue = 20, MinValue = 2, MaxValue = 9999)]
        public int Pds2 { get; set; }

        #endregion

        #region Outputs

        [Output("(Long Stoploss)", Color = OutputColor.Blue, Style = LineStyle.Dot, Thickness = 1)]
        public IIndicatorDataSeries ActualStopLong { get; set; }

        [Output("(Short Stoploss)", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IIndicatorDataSeries ActualStopShort { get; set; }

        // Preliminary stops with no Output attribute. They are stored per bar because the Pds2
        // lookbacks receive them as whole series.
        public IIndicatorDataSeries PrelimStopLong { get; set; }
        public IIndicatorDataSeries PrelimStopShort { get; set; }

        #endregion

        #region Indicator Members

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);

            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(delegate(AverageTrueRangeIndicator e)
            {
                e.Period = Pds1;
                e.SmoothingType = SmoothingType.Wilders;
            });
        }

        // Example: an All.HHV of highs of 50, an ATR of 1.2 and Mult 3 give a preliminary long
        // stop of 50 − 3.6 = 46.4. The plotted long stop is then All.HHV of PrelimStopLong over
        // Pds2.
        protected override void OnCalculate(int index)
        {
            // Each preliminary value must be written before the following line reads its series at
            // the same index, so each pair must keep this order.
            PrelimStopLong[index] = All.HHV(_h, index, Pds1) - _atrIndicator.ATR[index] * Mult;
            ActualStopLong[index] = All.HHV(PrelimStopLong, index, Pds2);
            PrelimStopShort[index] = All.LLV(_l, index, Pds1) + _atrIndicator.ATR[index] * Mult;
            ActualStopShort[index] = All.LLV(PrelimStopShort, index, Pds2);
        }

        #endregion
    }
}
