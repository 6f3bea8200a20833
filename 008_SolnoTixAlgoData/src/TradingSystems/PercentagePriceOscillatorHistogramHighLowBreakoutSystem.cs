#region Imported Types

using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Percentage Price Oscillator Histogram High / Low Breakout System",
        "{E6EA9CBA-E665-4481-9756-C6384AC195D7}",
        Format = "PPO Histogram High / Low Breakout System\nPPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%\nPPO HHV (%LBP%) = %PPOHHV%, PPO LLV (%LBP%) = %PPOLLV%",
        IsOverlay = true,
        Description =
@"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Signal = PPO Histogram crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = PPO Histogram crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class PercentagePriceOscillatorHistogramHighLowBreakoutSystem : PercentagePriceOscillatorHistogramBase
    {
        // Price series of the chart bars, used to confirm a histogram breakout against the trigger
        // bar's high or low.
        IDataSeries _c, _h, _l;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }

        [Parameter("PPO High/Low Lookback Periods", ParameterType.Integer, Order = 10, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int LBP { get; set; }

        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, Order = 11, DefaultValue = YesNo.Yes)]
        public YesNo PriceConfirmation { get; set; }

        [Output("PPO Histogram HHV", Style = LineStyle.Dash, Thickness = 1, GroupName = "Fr1", Color = OutputColor.Blue)]
        public IIndicatorDataSeries PPOHHV { get; set; }

        [Output("PPO Histogram LLV", Style = LineStyle.Dash, Thickness = 1, GroupName = "Fr1", Color = OutputColor.Red)]
        public IIndicatorDataSeries PPOLLV { get; set; }

        [Trigger("Long Signal")]
        [Alert("Long signal detected! PPO Histogram has broken out above its HHV.", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected! PPO Histogram has broken out below its LLV.", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        [Output("Long Signal PCL", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Green)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        [Output("Short Signal PCL", Style = LineStyle.DashDot, Thickness = 2, Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        protected override void OnCalculate(int index)
        {
            // PPOHHV aka LBPHIGH
            // Taken from index + 1, so a bar's own histogram value is excluded from the level it
            // must cross; with LBP = 20, bar n is tested against the extreme ending at bar n-1.
            PPOHHV[index] = All.HHV(PPO_Histogram, index + 1, LBP);
            // PPOLLV aka LBPLOW
            PPOLLV[index] = All.LLV(PPO_Histogram, index + 1, LBP);

            // long entry cond1 aka lb ppo
            LongEntryCond1[index] = All.Cross(PPO_Histogram, PPOHHV, index); // generates a trigger/signal and plots where PPO histogram crosses above it`s HHV

            // True on the trigger bar and for the two bars after it, giving the confirmation
            // window of the description.
            var LongEntryCond2 = All.BarsSince(LongEntryCond1, index) <= 2; // if optional condition C2 is green color background, otherwise red color background

            // Only when confirmation is on is the trigger bar's high kept as a level; otherwise
            // NaN leaves no level to cross.
            LongEntryCond3_PCL[index] = // PCL aka cond3
                If(LongEntryCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN); // If C2 is true and optional confirmation is used then plot the higher high value of the trigger bar (ie. where signal formed)

            // Close must cross above the kept high for the confirmed entry.
            var LongEntryCond3 = All.Cross(_c, LongEntryCond3_PCL, index); // if C2 and optional C3 conditions true and break-out of signal bar`s high price then plot signal
            // With confirmation set to No the raw histogram cross is used directly; with Yes the
            // setup needs the price break within the window.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], LongEntryCond2 && LongEntryCond3);

            // short entry cond1 aka lb ppo
            ShortEntryCond1[index] = All.Cross(PPOLLV, PPO_Histogram, index); // generates a trigger/signal and plots where PPO histogram crosses below it`s LLV

            // Same two-bar window after a short trigger.
            var ShortEntryCond2 = All.BarsSince(ShortEntryCond1, index) <= 2; // if optional condition C2 is green color background, otherwise red color background

            ShortEntryCond3_PCL[index] = // PCL aka cond3
                If(ShortEntryCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN); // If C2 is true and optional confirmation is used then plot the lower low value of the trigger bar (ie. where signal formed)

            // Argument order is reversed so this detects Close crossing below the kept low.
            var ShortEntryCond3 = All.Cross(ShortEntryCond3_PCL, _c, index); // if C2 and optional C3 conditions true and break-out of signal bar`s low price then plot signal
            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], ShortEntryCond2 && ShortEntryCond3);


            // Raw mode passes every setup through; the other mode lets SignalRemove filter long
            // setups against short ones, in line with the one-position-at-a-time mode of the
            // description.
            LongSignal[index] = 
                If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] =
                If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Must run after both signals are set for this bar.
            SetBuySellTriggers(index);
        }
    }
}
