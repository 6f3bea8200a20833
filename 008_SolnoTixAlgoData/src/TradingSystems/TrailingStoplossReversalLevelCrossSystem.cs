/*
 * Generates signals when the close crosses a trailing stop-loss reversal level. OnInitialize
 * builds the level indicator from the price, mode, ATR and pip parameters and creates a close
 * series. OnCalculate runs the base calculation, compares the close with the level to produce
 * crossing signals and above/below trend flags, and finally calls SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystemAttribute(
        "Trailing Stoploss Reversal Level Cross System",
        "{1624EC07-8E3F-4D7D-A6B0-12223017C0FF}",
        IsOverlay = true,
        Format = "Trailing Stoploss Reversal Level Cross System\n" +
            "TSRL (%Mode% / %atrperiods%,%atrsmperiods%,%atrmult% / %Pips%) = %Tsl%",
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Trailing Stoploss Reversal Level indicator to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = Close price crosses above the Trailing Stoploss Reversal Level\n\n" +
            "Long Exit = Close price crosses below the Trailing Stoploss Reversal Level\n\n" +
            "Short Entry = Close price crosses below the Trailing Stoploss Reversal Level\n\n" +
            "Short Exit = Close price crosses above the Trailing Stoploss Reversal Level\n\n"
    )]
    public class TrailingStoplossReversalLevelCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Always the close series. The Price parameter feeds only the indicator, so the crossings
        /// compare the close against a level that may be built from a different price.
        /// </summary>
        private IDataSeries _c;
        
        private TrailingStoplossReversalLevelIndicator _indicator;

        #region Properties
        #region Parameters

        [Parameter("TSRL Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("TSRL Mode", ParameterType.Enumeration, DefaultValue = TrailingStoplossModeEnum.Volatility)]
        public TrailingStoplossModeEnum Mode { get; set; }

        /// <summary>
        /// No MinValue or MaxValue is set on the ATR and pip parameters, so the attribute puts no
        /// range on them before they reach the indicator.
        /// </summary>
        [Parameter("ATR Periods (If Mode = Volatility)", ParameterType.Integer, DefaultValue = 14)]
        public int AtrPeriods { get; set; }

        [Parameter("ATR Smoothing Periods (If Mode = Volatility)", ParameterType.Integer, DefaultValue = 14)]
        public int AtrSmPeriods { get; set; }

        [Parameter("ATR Multiplier (If Mode = Volatility)", ParameterType.Double, DefaultValue = 2.824, NumberDecimalDigits = 3)]
        public double AtrMult { get; set; }

        [Parameter("# of Pips to Trail ( (If Mode = Pips)", ParameterType.Integer, DefaultValue = 20)]
        public int Pips { get; set; }

        #endregion Parameters

        #region Outputs

        [Output("Traling Stoploss Reversal Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Tsl { get { return _indicator.Tsl; } }

        [Trigger("TSRL Long Trend")]
        public ITriggerDataSeries TsrlLongTrend { get; set; }

        [Trigger("TSRL Short Trend")]
        public ITriggerDataSeries TsrlShortTrend { get; set; }

        #endregion Outputs
        #endregion Properties

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // All six parameters are passed regardless of Mode. Nothing here drops the ATR
            // settings or the pip setting for the other mode.
            _indicator = CreateIndicator<TrailingStoplossReversalLevelIndicator>(i =>
            {
                i.AtrMult = AtrMult;
                i.AtrPeriods = AtrPeriods;
                i.AtrSmPeriods = AtrSmPeriods;
                i.Price = Price;
                i.Mode = Mode;
                i.Pips = Pips;
            });

            _c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // The base step runs first, before this bar's signals and trend flags are written.
            base.OnCalculate(index); 

            // The close-first crossing gives the long signal, and the swapped call below gives the
            // short one.
            LongSignal[index] = All.Cross(_c, Tsl, index);

            ShortSignal[index] = All.Cross(Tsl, _c, index);

            // The comparisons are strict, so a close exactly on the level sets neither trend flag.
            // For example, a close of 1.2050 against a level of 1.2030 sets only the long trend.
            TsrlLongTrend[index] = (_c[index] > Tsl[index]);

            TsrlShortTrend[index] = (_c[index] < Tsl[index]);

            SetBuySellTriggers(index);
        }
    }
}
