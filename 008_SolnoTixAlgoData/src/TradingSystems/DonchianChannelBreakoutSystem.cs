/*
 * Turns the Donchian channel into long and short breakout signals, with an optional price
 * confirmation step. OnInitialize builds the channel indicator and the Close, High and Low series.
 * OnCalculate then works through each bar index in stages: breakout conditions, optional
 * confirmation levels, setups, and finally LongSignal and ShortSignal, before calling
 * SetBuySellTriggers. DU, DL and DM read through _indicator, so they are usable only after
 * OnInitialize has run. The SDS setting chooses between the raw setups and setups filtered against
 * the opposite side.
 */
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Donchian Channel Breakout System", "{046F9CF6-28F1-47D3-B620-3DF502E25377}",
        Format = @"Donchian Channel Breakout System
DU / DM / DL (%Period%) = %DU% / %DM% / %DL%",
        IsOverlay = true,
        Description = @"
Overview

This trading system uses the Donchian Channel to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Donchian Channel; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Donchian Channel; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class DonchianChannelBreakoutSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Created in OnInitialize and read on every OnCalculate call. _h and _l supply the
        /// breakout bar's level when confirmation is on.
        /// </summary>
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        /// <summary>
        /// Reading DU, DL or DM before OnInitialize assigns this field would throw a
        /// NullReferenceException.
        /// </summary>
        private DonchianChannelIndicator _indicator;

        [Parameter("Donchian Channel Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 20)]
        public int Period { get; set; }

        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        [Output("Donchian-Upper", Thickness = 1, Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public new IIndicatorDataSeries DU => _indicator.DU;

        [Output("Donchian-Lower", Thickness = 1, Style = LineStyle.Solid, Color = OutputColor.Red)]
        public new IIndicatorDataSeries DL => _indicator.DL;

        [Output("Donchian-Middle", Thickness = 1, Style = LineStyle.Dash, Color = OutputColor.Cyan)]
        public new IIndicatorDataSeries DM => _indicator.DM;

        [Output("Long Signal PCL", Thickness = 2, Style = LineStyle.DashDotDot, Color = OutputColor.Green)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Thickness = 2, Style = LineStyle.DashDotDot, Color = OutputColor.Orange)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        public ITriggerDataSeries LongSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Period is copied into the indicator here, and OnCalculate never passes it again.
            _indicator = CreateIndicator<DonchianChannelIndicator>(i =>
            {
                i.Period = Period;
            });
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // Close is the first argument and the upper channel the second. The short side
            // reverses this order with DL first, mirroring the direction.
            LongEntryCond1[index] = All.Cross(_c, DU, index);

            // The test passes while BarsSince returns 0, 1 or 2. If it returns 0 on the breakout
            // bar itself, a breakout at bar 50 keeps the window open through bar 52.
            var isInLongConfirmationWindow = All.BarsSince(LongEntryCond1, index) <= 2;

            // With confirmation on and the window open, the level is the High from a bar where
            // LongEntryCond1 held, located by ValueWhen with argument 1. Otherwise the level is
            // NaN, so the PCL output carries values only inside a confirmation window.
            LongEntryCond3_PCL[index] = If(isInLongConfirmationWindow && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);

            var closeCrossedAboveBreakoutHigh = All.Cross(_c, LongEntryCond3_PCL, index);

            // With confirmation off, the setup is just this bar's breakout and the PCL cross
            // result goes unused. With it on, the setup needs both an open window and the Close
            // crossing the stored High.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index],
                isInLongConfirmationWindow && closeCrossedAboveBreakoutHigh);

            // From here the short side repeats the long steps with Low in place of High and the
            // cross arguments reversed.
            ShortEntryCond1[index] = All.Cross(DL, _c, index);

            var isInShortConfirmationWindow = All.BarsSince(ShortEntryCond1, index) <= 2;

            ShortEntryCond3_PCL[index] = If(isInShortConfirmationWindow && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);

            var closeCrossedBelowBreakoutLow = All.Cross(ShortEntryCond3_PCL, _c, index);

            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index],
                isInShortConfirmationWindow && closeCrossedBelowBreakoutLow);

            // The AlertForAll setting passes the setup through unchanged, and the other setting thins
            // it with SignalRemove against the opposite setup, so the two settings differ only at
            // this step and the next.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // This runs after both signal series are written for this index, so anything it reads
            // from them sees this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
