/*
 * Generates reversal signals from the RVI against an overbought level, an oversold level and a
 * fixed mid level of 50. OnCalculate first marks the zone series and computes every cross once per
 * bar. It then maps the crosses to entry and exit conditions, gates those with the LongTradeAlert
 * and ShortTradeAlert flags, updates the flags from the new signals, and sets order triggers from
 * live position counts. The flags are fields carried between calls, so each index's signals depend
 * on the calls before it.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Relative Volatility Index (RVI) Reversal System", "{76DAE22E-9035-44C7-940A-B7F235E08BEE}",
        Format = "Relative Volatility Index (RVI) Reversal System\r\nRVI (%pr%,%stdevper%,%tpr%) = %RVIndex%, RVI OB/OS Levels = %RVIOBL% / %RVIOSL%",
        IsOverlay = false,
        Description = "Overview\r\n\r\nThis trading system uses the Relative Volatility Index (RVI) indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = RVI crosses above its OverSold Level\r\n\r\nLong Exit = RVI crosses below its OverBought Level, its Mid Level, or its OverSold Level\r\n\r\nShort Entry = RVI crosses below its OverBought Level\r\n\r\nShort Exit = RVI crosses above its OverSold Level, its Mid Level, or its OverBought Level\t\t\r\n")]
    public class RelativeVolatilityIndexReversalSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region INPUT PARAMETERS

        [Parameter("RVI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        [Parameter("RVI Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int stdevper { get; set; }

        [Parameter("RVI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// The declared ranges keep OS at 40 or below and OB at 50 or above, so OS is below the mid
        /// line of 50 and OB is at or above it. With OB at 50, the OB and mid crosses coincide.
        /// </summary>
        [Parameter("RVI OverBought Level", ParameterType.Integer, DefaultValue = 60, MinValue = 50, MaxValue = 100)]
        public int RVIOBL { get; set; }

        [Parameter("RVI OverSold Level", ParameterType.Integer, DefaultValue = 40, MinValue = 0, MaxValue = 40)]
        public int RVIOSL { get; set; }

        #endregion

        #region OUTPUT SERIES

        [Output("RVI", Color = OutputColor.Violet, Thickness = 2, Style = Enums.LineStyle.Solid)]
        public IIndicatorDataSeries RVIndex 
        {
            get { return _indicator.RvIndex; }
        }

        [Output("RVI OB Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIOBLevel { get; private set; }

        [Output("RVI Mid Level", Color = OutputColor.Grey, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIMidLevel { get; private set; }

        [Output("RVI OS Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIOSLevel { get; private set; }

        #endregion	

        #region TRIGGERS

        /// <summary>
        /// The zone series only mark where RVI sits at or beyond a level; no signal below reads
        /// them.
        /// </summary>
        [Trend(Symbol.Exclamation, OutputColor.Red, SymbolColor = OutputColor.Red, Pattern = FillPatern.Solid)]
        [Trigger("RVI OB Zone")]
        public ITriggerDataSeries RVIOBZone { get; set; }

        [Trend(Symbol.Exclamation, OutputColor.Blue, SymbolColor = OutputColor.Blue, Pattern = FillPatern.Solid)]
        [Trigger("RVI OS Zone")]
        public ITriggerDataSeries RVIOSZone { get; set; }

        #endregion

        #region SIGNALS

        [Alert("Long entry signal detected! The RVI crossed above its OverSold Level.", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below)]
        [Trigger("Long Entry Signal")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Alert("Long exit signal detected! The RVI crossed below its OverBought Level, Mid Level, or OverSold Level.", "others")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short entry signal detected! The RVI crossed below its OverBought Level.", "others")]
        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above)]
        [Trigger("Short Entry Signal")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Alert("Short exit signal detected! The RVI crossed above its OverSold Level, Mid Level, or OverBought Level.", "others")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        private RelativeVolatilityIndexIndicator _indicator;

        /// <summary>
        /// Both flags are read by the entry and exit tests before SignalFlag rewrites them at the
        /// end of the same call.
        /// </summary>
        private bool LongTradeAlert = false;
        private bool ShortTradeAlert = false;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            this._indicator = CreateIndicator<RelativeVolatilityIndexIndicator>(p =>
                {
                    p.Price = this.pr;
                    p.StDevPer = this.stdevper;
                    p.Tpr = this.tpr;
                });

            // Only the mid line is fixed; the OB and OS lines follow the inputs.
            RVIOBLevel = CreateConstantSeries(RVIOBL);
            RVIOSLevel = CreateConstantSeries(RVIOSL);
            RVIMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(int index)
        {
            // The comparisons are inclusive: with OB at 60, an RVI of exactly 60 already counts as
            // in the OB zone.
            RVIOBZone[index] = (RVIndex[index].GreaterOrEqual(RVIOBLevel[index])).ToBool();
            RVIOSZone[index] = (RVIndex[index].LessOrEqual(RVIOSLevel[index])).ToBool();

            // Argument order sets the direction: RVI first for an upward cross, and the level
            // first for a downward one.
            var CrossUp1 = All.Cross(RVIndex, RVIOSLevel, index);
            var CrossDown1 = All.Cross(RVIOSLevel, RVIndex, index);
            var CrossDown2 = All.Cross(RVIOBLevel, RVIndex, index);
            var CrossDown3 = All.Cross(RVIMidLevel, RVIndex, index);
            // A long exit condition holds on a downward cross of any of the three lines, not only
            // OB.
            var CrossDown = CrossDown1 || CrossDown2 || CrossDown3;

            // CrossUp2 makes the same call as CrossDown2, with the level first, so it tests a
            // downward cross of OB and serves only as the short entry condition. CrossUp4 repeats
            // CrossUp1.
            var CrossUp2 = All.Cross(RVIOBLevel, RVIndex, index);
            var CrossUp3 = All.Cross(RVIndex, RVIOBLevel, index);
            var CrossUp4 = All.Cross(RVIndex, RVIOSLevel, index);
            var CrossUp5 = All.Cross(RVIndex, RVIMidLevel, index);
            // A short exit condition holds on an upward cross of any of the three lines.
            var CrossUp = CrossUp3 || CrossUp4 || CrossUp5;

            // Because CrossUp4 equals CrossUp1, every long entry condition is also a short exit;
            // because CrossUp2 equals CrossDown2, every short entry condition is also a long exit.
            // For example, RVI rising through OS while a short is flagged gives both a short exit
            // and a long entry on the same bar.
            var LongEntryCond1 = CrossUp1;
            var LongExitCond1 = CrossDown;

            var ShortEntryCond1 = CrossUp2;
            var ShortExitCond1 = CrossUp;

            // Given that overlap, this reduces to entering long whenever no long flag is set and
            // the upward OS cross occurs, whatever the short flag says.
            LongEntrySignal[index] = ((!LongTradeAlert && !ShortTradeAlert && LongEntryCond1) || (!LongTradeAlert && ShortExitCond1 && LongEntryCond1));
            // Exits test only the flag from earlier calls, while entries need it clear, so a bar
            // cannot both enter and exit the same side.
            LongExitSignal[index] = (LongTradeAlert && LongExitCond1);

            ShortEntrySignal[index] = ((!ShortTradeAlert && !LongTradeAlert && ShortEntryCond1) || (!ShortTradeAlert && LongExitCond1 && ShortEntryCond1));
            ShortExitSignal[index] = (ShortTradeAlert && ShortExitCond1);

            // The flags are rebuilt from the signal series just written, so they take effect from
            // the next call.
            LongTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Orders also check the live position count, so an entry signal while a buy is held
            // sets no OpenBuy, and an exit with no buy held sets no CloseBuy.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
