/*
 * Turns CCI readings into long and short entry and exit signals with a trade state kept between
 * bars. OnInitialize builds the CCI indicator and constant series at zero and at the plus and
 * minus control and extreme levels. OnCalculate then runs once per bar. For each side it builds an
 * entry setup and an exit condition, and it gates them with the LongTradeAlert and ShortTradeAlert
 * fields. Those fields are updated at the end of each call and read on the next one, so bars must
 * be calculated in order. Open and close triggers also depend on the live buy and sell position
 * counts.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Commodity Channel Index (CCI) Complex Cross System", "{965541C0-C1DC-4B39-8CD3-35EF73F7A48B}",
        IsOverlay = false, Format = @"Commodity Channel Index (CCI) Complex Cross System
CCI (%Price%,%Period%,%Mode%) = %CCIndex%, Ctrl Levels = +/-%CCI_Control_Levels%, Ext Levels = +/-%CCI_Extreme_Levels%",
        Description = @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CCI crosses above the CCI + Control Level, but only if CCI has crossed below and then above zero since the 2nd most recent occurrence of CCI crossing above the CCI + Control Level

Long Exit = If CCI crosses above the CCI + Extreme Level, then Long Exit occurs when CCI crosses below CCI + Control Level; however, if CCI does not cross above the CCI + Extreme Level, then Long Exit occurs when CCI crosses below zero

Short Entry = CCI crosses below the CCI - Control Level, but only if CCI has crossed above and then below zero since the 2nd most recent occurrence of CCI crossing below the CCI - Control Level

Short Exit = If CCI crosses below the CCI - Extreme Level, then Short Exit occurs when CCI crosses above CCI - Control Level; however, if CCI does not cross below the CCI - Extreme Level, then Short Exit occurs when CCI crosses above zero

")]
    [GreaterOrEual("CCI_Control_Levels", "CCI_Extreme_Levels",
        "Input Error: \"CCI +/- Control Level\" value cannot be greater than or equal to \"CCI +/- Extreme Level\" value")]
    public class CommodityChannelIndexComplexCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        // Created in OnInitialize; CCIndex reads from it, so no output can be read before
        // initialization.
        private CommodityChannelIndexIndicator _indicator;
        // Carried from one OnCalculate call to the next through All.SignalFlag, so each bar sees
        // the trade state left by the bar before it.
        private bool LongTradeAlert;
        private bool ShortTradeAlert;


        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration, 
            DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula, IsReadOnly = true)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        // With the default of 40, the series are drawn at +40 and -40; the short side uses the
        // negated value.
        [Parameter("CCI +/- Control Level", ParameterType.Integer, DefaultValue = 40, MinValue = 0)]
        public int CCI_Control_Levels { get; set; }

        [Parameter("CCI +/- Extreme Level ", ParameterType.Integer, DefaultValue = 100, MinValue = 0)]
        public int CCI_Extreme_Levels { get; set; }

        [Output("CCI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CCIndex { get { return _indicator.CCIndex; } }

        [Output("CCI Mid Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries CCI_MidLevel { get; private set; }

        [Output("CCI Control Level (+)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CCI_Control_Level_P { get; private set; }

        [Output("CCI Extreme Level (+)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCI_Extreme_Level_P { get; private set; }

        [Output("CCI Control Level (-)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CCI_Control_Level_N { get; private set; }

        [Output("CCI Extreme Level (-)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCI_Extreme_Level_N { get; private set; }

        [Trigger("Long exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        [Trigger("CCI Long Trend")]
        public ITriggerDataSeries CciLongTrend { get; set; }

        [Trigger("CCI Short Trend")]
        public ITriggerDataSeries CciShortTrend { get; set; }

        // Holds CCIndex.Count - index for each bar, so each bar's value depends only on its
        // position.
        public IIndicatorDataSeries _BarCount { get; set; }

        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries LongEntrySetup { get; set; }
        public ITriggerDataSeries ShortEntrySetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The indicator takes this system's Mode, Period and Price, so those parameters must
            // be set before initialization.
            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(e =>
            {
                e.Mode = this.Mode;
                e.Period = this.Period;
                e.Price = this.Price;
            });

            CCI_MidLevel = CreateConstantSeries(0);
            CCI_Control_Level_P = CreateConstantSeries(CCI_Control_Levels);
            CCI_Extreme_Level_P = CreateConstantSeries(CCI_Extreme_Levels);
            // The short side reuses the same positive inputs, negated here, so one parameter pair
            // serves both sides.
            CCI_Control_Level_N = CreateConstantSeries(-CCI_Control_Levels);
            CCI_Extreme_Level_N = CreateConstantSeries(-CCI_Extreme_Levels);

        }

        protected override void  OnCalculate(int index)
        {
            // With Count 500 and index 120 this stores 380; comparing two such values orders two
            // bars by position.
            _BarCount[index] = CCIndex.Count - index;

            // Unlike a cross, this is true on every bar where CCI stays above the control level.
            LongEntryCond1[index] = CCIndex[index] > CCI_Control_Level_P[index];

            // Compares the position of the latest bar with CCI below zero against the position of
            // the second-latest bar that met LongEntryCond1; this is how the dip below zero
            // between setups is tested.
            var I1 = All.ValueWhen(_BarCount, index, 1, (i) => CCIndex[i] < CCI_MidLevel[i]) > All.ValueWhen(_BarCount, index, 2, (i) => LongEntryCond1[i]);

            LongEntrySetup[index] = LongEntryCond1[index] & I1;

            // Long exit condition: if the bars since CCI went above the extreme level are no more
            // than the bars since the last long setup, the extreme was reached after that setup,
            // so the exit is CCI crossing below the control level; otherwise it is CCI crossing
            // below zero. For example, extreme 3 bars ago and setup 5 bars ago gives 3 <= 5, so
            // the control-level cross applies.
            var I2 = If((All.BarsSince(CCIndex, index, (i) => (CCIndex[i] > CCI_Extreme_Level_P[i])) <= All.BarsSince(LongEntrySetup, index)), All.Cross(CCI_Control_Level_P, CCIndex, index), All.Cross(CCI_MidLevel, CCIndex, index));



            ShortEntryCond1[index] = CCIndex[index] < CCI_Control_Level_N[index];

            // Mirrors I1: the latest bar with CCI above zero is compared with the second-latest
            // bar that met ShortEntryCond1.
            var I3 = All.ValueWhen(_BarCount, index, 1, (i) => CCIndex[i] > CCI_MidLevel[i]) > All.ValueWhen(_BarCount, index, 2, (i) => ShortEntryCond1[i]);



            ShortEntrySetup[index] = ShortEntryCond1[index] & I3;

            // Short exit condition, mirroring I2: the control-level cross is used when CCI went
            // below the negative extreme after the last short setup, and the zero cross is used
            // otherwise.
            var I4 = If((All.BarsSince(CCIndex, index, (i) => (CCIndex[i] < CCI_Extreme_Level_N[i])) <= All.BarsSince(ShortEntrySetup, index)), All.Cross(CCIndex, CCI_Control_Level_N, index), All.Cross(CCIndex, CCI_MidLevel, index));


            // Entry is allowed when no trade is flagged, or as a reversal while a short is
            // flagged, but only if the short exit I4 fires on the same bar.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntrySetup[index]) || (!LongTradeAlert & I4 & LongEntrySetup[index]);

            LongExitSignal[index] = LongTradeAlert & I2;

            // The reversal path uses I2, the long exit, so a short can only replace a flagged long
            // on a bar where that long exits.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntrySetup[index]) || (!ShortTradeAlert & I2 & ShortEntrySetup[index]);

            ShortExitSignal[index] = ShortTradeAlert & I4;

            // These must run after all four signals are written for this bar, because SignalFlag
            // reads them at index.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            CciLongTrend[index] = CCIndex[index] > CCI_MidLevel[index];
            CciShortTrend[index] = CCIndex[index] < CCI_MidLevel[index];

            // Orders are gated on live positions, so a new buy opens only when no buy is held,
            // whatever the alert flags say.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

    }
}
