/*
 * Builds a three moving-average system drawn over the price chart. It enters when close and the
 * short, medium and long averages first line up in one direction, and exits when the short average
 * crosses the medium one. OnCalculate computes the averages, turns each alignment into a numeric
 * condition, and crosses that condition against a constant 0.5 series so an entry fires only on
 * the bar the alignment begins. Two flags carried from the previous bar decide whether a new entry
 * or an exit may fire. Order gates then use the current position counts. A validator attribute
 * rejects period settings that are zero or not strictly increasing.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(TradingSystemName,
        TradingSystemId,
        Format = TradingSystemFormat,
        IsOverlay = true,
        Description = TradingSystemDescription)]
    [MovingAveragesDoubleCrossSystemValidator]
    public class MovingAveragesDoubleCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private const string TradingSystemName = @"Moving Averages Double Cross System";
        private const string TradingSystemId = @"{D1673F02-1DEA-4D57-AE62-4AFF1CD0C004}";
        private const string TradingSystemFormat = @"Moving Averages Double Cross System
Short MA (%ShortPeriod%,%ShortPriceType%,%ShortMAType%) = %ShortMA%
Medium MA (%MediumPeriod%,%MediumPriceType%,%MediumMAType%) = %MediumMA%
Long MA (%LongPeriod%,%LongPriceType%,%LongMAType%) = %LongMA%";

        private const string TradingSystemDescription = @"
Overview

This trading system uses 3 moving averages: short, medium, and long, to generate signals for potential trading opportunities.

Long Entry = Triggers on each initial bar when the Close price is greater than Short MA AND Short MA is greater than Medium MA AND Medium MA is greater than Long MA

Long Exit = Short MA crosses below Medium MA

Short Entry = Triggers on each initial bar when the Close price is less than Short MA AND Short MA is less than Medium MA AND Medium MA is less than Long MA

Short Exit = Short MA crosses above the Medium MA

";

        private IDataSeries _shortPrices;
        private IDataSeries _mediumPrices;
        private IDataSeries _longPrices;
        private IDataSeries _c;
        /// <summary>
        /// Constant 0.5 threshold. Crossing it separates the bar where an alignment starts from the
        /// bars where it merely continues.
        /// </summary>
        private IDataSeries _series05;
        /// <summary>
        /// These flags persist between OnCalculate calls. The signal expressions read them before
        /// they are recomputed, so they always reflect the previous bar.
        /// </summary>
        private bool LongTradeAlert = false;
        private bool ShortTradeAlert = false;

        #region Input Parameters

        [Parameter("Short MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType ShortPriceType { get; set; }

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int ShortPeriod { get; set; }

        [Parameter("Short MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType ShortMAType { get; set; }

        [Parameter("Medium MA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int MediumPeriod { get; set; }

        [Parameter("Medium MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MediumPriceType { get; set; }

        [Parameter("Medium MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MediumMAType { get; set; }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int LongPeriod { get; set; }

        [Parameter("Long MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType LongPriceType { get; set; }

        [Parameter("Long MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType LongMAType { get; set; }

        #endregion Input Parameters

        #region Outputs

        [Output("Short Moving Average", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries ShortMA { get; set; }

        [Output("Medium Moving Average", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries MediumMA { get; set; }

        [Output("Long Moving Average", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.SkyBlue)]
        public IIndicatorDataSeries LongMA { get; set; }

        #endregion Outputs

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        public IIndicatorDataSeries LongCond { get; set; }

        public IIndicatorDataSeries ShortCond { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _shortPrices = CreateSeries(ShortPriceType);
            _mediumPrices = CreateSeries(MediumPriceType);
            _longPrices = CreateSeries(LongPriceType);
            _c = CreateSeries(DataSeriesType.Close);
            _series05 = CreateConstantSeries(0.5);
        }

        protected override void OnCalculate(int index)
        {
            // All three averages are written first because every condition and cross below reads
            // them at this index.
            ShortMA[index] = All.Mov(index, _shortPrices, ShortPeriod, ShortMAType);
            MediumMA[index] = All.Mov(index, _mediumPrices, MediumPeriod, MediumMAType);
            LongMA[index] = All.Mov(index, _longPrices, LongPeriod, LongMAType);

            // Long Entry = Triggers on each initial bar when the close price is greater than short MA AND short MA is greater than medium MA AND medium MA is greater than long MA
            var longCond1 = _c[index] > ShortMA[index];
            var longCond2 = ShortMA[index] > MediumMA[index];
            var longCond3 = MediumMA[index] > LongMA[index];

            // Stores the long alignment as a number so it can be crossed against the 0.5 series
            // rather than tested bar by bar.
            LongCond[index] = (longCond1 && longCond2 && longCond3).ToDigit();
            // True only on the bar where the long alignment begins. Bars where it merely stays
            // true do not cross 0.5 again.
            var longCrossUp = All.Cross(LongCond, _series05, index);

            // Long Exit = Short MA crosses below Medium MA
            var longCrossDown = All.Cross(MediumMA, ShortMA, index);

            // Short Entry = Triggers on each initial bar when the close price is less than short MA AND short MA is less than medium MA AND medium MA is less than long MA
            var shortCond1 = _c[index] < ShortMA[index];
            // The short conditions mirror the long ones with every comparison reversed.
            var shortCond2 = ShortMA[index] < MediumMA[index];
            var shortCond3 = MediumMA[index] < LongMA[index];

            ShortCond[index] = (shortCond1 && shortCond2 && shortCond3).ToDigit();
            // This is also a cross above 0.5, so despite its name it marks the first bar of the
            // bearish alignment.
            var shortCrossDown = All.Cross(ShortCond, _series05, index);

            // Short Exit = Short MA crosses above Medium MA
            var shortCrossUp = All.Cross(ShortMA, MediumMA, index);

            // && binds before ||. A long entry fires on a new long alignment when no trade flag is
            // set. It also fires when only the short flag is set and the short exit cross happens
            // on the same bar. Example: ShortTradeAlert true, LongTradeAlert false, with
            // shortCrossUp and longCrossUp both true, matches the second clause.
            LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && longCrossUp ||
                                 !LongTradeAlert && shortCrossUp && longCrossUp;

            // An exit fires only while the previous bar's long flag is set, so a
            // short-below-medium cross with no open long signal is ignored.
            LongExitSignal[index] = LongTradeAlert && longCrossDown;

            // Mirror of the long rule. The long exit cross takes the place of the short exit cross
            // in the second clause.
            ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && shortCrossDown ||
                                  !ShortTradeAlert && longCrossDown && shortCrossDown;

            ShortExitSignal[index] = ShortTradeAlert && shortCrossUp;

            // Recomputed after all four signals are written, so the next bar sees state that
            // includes this bar's entries and exits.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Opens only with no buy position open and closes only with one open, so repeated
            // entry signals do not stack orders.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }

    /// <summary>
    /// Validates the three period inputs together, because the order between them cannot be
    /// expressed as per-parameter bounds.
    /// </summary>
    public sealed class MovingAveragesDoubleCrossSystemValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// The property names are resolved once from lambda expressions, so a renamed property
        /// still matches when values are looked up in OnValidate.
        /// </summary>
        private static readonly string ShortPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>(p => p.ShortPeriod);
        private static readonly string MediumPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>(p => p.MediumPeriod);
        private static readonly string LongPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>(p => p.LongPeriod);

        protected override void OnValidate()
        {
            var shortMAPeriod = Get<int>(ShortPeriodPropertyName);
            var mediumMAPeriod = Get<int>(MediumPeriodPropertyName);
            var longMAPeriod = Get<int>(LongPeriodPropertyName);

            // Each zero check adds its own error, so two zero periods produce two messages.
            if (shortMAPeriod == 0)
            {
                AddError("Input Error: 'Short MA Periods' cannot equal zero!");
            }

            if (mediumMAPeriod == 0)
            {
                AddError("Input Error: 'Medium MA Periods' cannot equal zero!");
            }

            if (longMAPeriod == 0)
            {
                AddError("Input Error: 'Long MA Periods' cannot equal zero!");
            }

            // Checks do not stop at the first failure. Periods 5, 10, 20 pass. Periods 20, 10, 5
            // fail all three order checks, and 0, 0, 20 adds an order error on top of two zero
            // errors.
            if (shortMAPeriod >= mediumMAPeriod)
            {
                AddError("InputError: 'Short MA Periods' cannot be greater than or equal to 'Medium MA Periods'!");
            }

            if (shortMAPeriod >= longMAPeriod)
            {
                AddError("InputError: 'Short MA Periods' cannot be greater than or equal to 'Long MA Periods'!'");
            }

            if (mediumMAPeriod >= longMAPeriod)
            {
                AddError("InputError: 'Medium MA Periods' cannot be greater than or equal to 'Long MA Periods'!'");
            }
        }
    }
}
