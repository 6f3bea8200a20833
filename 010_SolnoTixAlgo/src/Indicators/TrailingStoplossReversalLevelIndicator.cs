/*
 * Plots a trailing stop level that ratchets with price and flips side when price crosses it. The
 * distance from price is either a Wilder-smoothed ATR times a multiplier or a fixed number of pips
 * scaled by the symbol point. Each bar reads the prior level through All.Prev and records it in
 * Prev0 so crosses can be tested against it as a series. It then tightens the level toward price,
 * resets it on the far side after a cross, or holds it. A nested AverageTrueRangeIndicator
 * supplies the ATR series.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using LogicalExtension = SolnoTix.Algo.Utilities.LogicalExtension;

namespace SolnoTix.Algo.Indicators
{
    [Indicator(
        "Trailing Stoploss Reversal Level",
        "{2bb7445f-8c1c-4f59-8470-f8f618509e8c}",
        Format = "Trailing Stoploss Reversal Level (%Mode%,%atrperiods%,%atrsmperiods%,%atrmult%,%Pips%) = %TSL%",
        IsOverlay = true,
        Description = @"
Trailing Stoploss Reversal Level

Overview

The Trailing Stoploss Reversal Level indicator trails (or follows) above or below price depending on its position respective to the price. It can be set to trail above or below prices based on volatility or a user-defined number of pips. Volatility-related settings and Pip-based settings are available to allow the user fine-tuning of the indicator.

Interpretation

Trailing Stoploss levels, either volatility-based or pip-based, have become very popular with traders as a non-emotional exit strategy for their trading methodology. Trailing Stoplosses help to remove the emotion usually involved with exiting trades thereby helping the user to better control their risk.

In a long position, the trailing stoploss level trails (or follows) below price and ratches itself higher as prices rise. Conversely, in a short position, the trailing stoploss level trails (or follows) above price and ratches itself lower as prices fall. However, if price retreats back towards the trailing stoploss level the trailing stoploss level will remain at its previous level never backing away from price thus helping to protect potential profits or limit loss. A long trade exit is signaled when price crosses back below the trailing stoploss level. A short trade exit is signaled when price crosses back above the trailing stoploss level.
"
    )]
    public class TrailingStoplossReversalLevelIndicator : Indicator
    {
        // Price series chosen by Price; the same series drives both the ratchet tests and the
        // cross tests.
        private IDataSeries _price;
        // ATR source built with AtrPeriods and Wilder smoothing. In volatility mode its ATR series
        // is smoothed again over AtrSmPeriods.
        private AverageTrueRangeIndicator _atrIndicator;

        [Parameter("Price",
            ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Trailing Stoploss Mode",
            ParameterType.Enumeration, DefaultValue = TrailingStoplossModeEnum.Volatility)]
        public TrailingStoplossModeEnum Mode { get; set; }

        [Parameter("If Volatility, ATR Periods",
            ParameterType.Integer, DefaultValue = 14)]
        public int AtrPeriods { get; set; }

        [Parameter("If Volatility, Wilders ATR Smoothing Periods",
            ParameterType.Integer, DefaultValue = 14)]
        public int AtrSmPeriods { get; set; }

        // Used only in volatility mode, while Pips is used only in pip mode. AtrPeriods and
        // AtrSmPeriods are read in both modes for the warm-up test.
        [Parameter("If Volatility, ATR Multiplier",
            ParameterType.Double, DefaultValue = 2.824)]
        public double AtrMult { get; set; }

        [Parameter("If Pips, # of Pips to Trail",
            ParameterType.Integer, DefaultValue = 20)]
        public int Pips { get; set; }

        [Output("(TSL)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Tsl { get; set; }
        // Copy of the prior level for each bar, held as a series because All.Cross compares two
        // series.
        public IIndicatorDataSeries Prev0 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(e =>
            {
                e.Period = AtrPeriods;
                e.SmoothingType = SmoothingType.Wilders;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Pip distance in price units; for example, 20 pips with a point size of 0.0001 gives
            // 0.002.
            var d = Pips * (double) All.SymbolPoint();
            var e = Mode == TrailingStoplossModeEnum.Volatility ? All.Wilders(index, _atrIndicator.ATR, AtrSmPeriods) * AtrMult : d;
            // i is the number of bars from index to the end of the price series. Tsl is NaN unless
            // i exceeds AtrPeriods + AtrSmPeriods. With the defaults (28) and 100 bars, index 71
            // gives i = 29 and is computed, while index 72 gives 28 and is NaN.
            var i = _price.Count - index;
            var p = All.Prev(Tsl, index, 0);
            Prev0[index] = p;
            // The cases are tested in order. If price was above the prior level on both this bar
            // and the one before, the level moves to price - e but never drops (prior 1.1000,
            // price 1.1050, e 0.0020 gives 1.1030). If price was below on both bars, it moves to
            // price + e but never rises. A fresh upward cross restarts it at price - e, a downward
            // cross at price + e, and otherwise the prior level is kept.
            Tsl[index] = i > AtrPeriods + AtrSmPeriods
                ? LogicalExtension.ToBool(LogicalExtension.Greater(All.Ref(_price, index, -1), p)) &&
                  LogicalExtension.ToBool(LogicalExtension.Greater(_price[index], p))
                    ? System.Math.Max(p, _price[index] - e)
                    : LogicalExtension.ToBool(LogicalExtension.Less(All.Ref(_price, index, -1), p)) &&
                      LogicalExtension.ToBool(LogicalExtension.Less(_price[index], p))
                        ? System.Math.Min(p, _price[index] + e)
                        : All.Cross(_price, Prev0, index)
                            ? _price[index] - e
                            : All.Cross(Prev0, _price, index)
                                ? _price[index] + e
                                : Prev0[index]
                : double.NaN;
        }
    }
}
