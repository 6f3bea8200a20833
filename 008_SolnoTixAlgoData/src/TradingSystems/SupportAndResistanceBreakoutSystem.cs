/*
 * Turns breakouts through support and resistance levels into trade signals, with an optional
 * confirming close. On each bar, OnCalculate first flags the raw breakout. If confirmation is on,
 * it then records a confirmation price taken from the breakout bar and tests whether the close
 * crosses that price within two bars. The resulting setup series are either passed through
 * unchanged or filtered against each other by SignalRemove, depending on SDS. The long and short
 * halves mirror each other, using the high for long and the low for short, and later bars look
 * back on the series they write.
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
        "Support and Resistance Breakout System",
        "{A20E6D62-401C-4EA8-8203-8FF468F1F633}",
        IsOverlay = true,
        Format = "Support and Resistance Breakout System\n" +
            "Resistance (%LBP%) = %Res%, Support (%LBP%) = %Sup%",
        Description = "\n" +
            "Overview\n\n" + 
            "This trading system uses the Support and Resistance indicator to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\n"+
            "Long Signal = Price breaks out above Resistance; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars\n\n" +
            "Short Signal = Price breaks out below the Support; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars\n\n" +
            "You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\n\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\n\n" 
    )]
    public class SupportAndResistanceBreakoutSystem : ExtendedTradingSystem
    {
        private SupportAndResistanceIndicator _indicator;

        // Close, high and low price series created in OnInitialize. C drives the breakout
        // crossings, and H and L supply the confirmation prices.
        private IDataSeries C, H, L;

        #region Properties
        #region Parameters

        [Parameter("Support/Resistance Lookback Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int LBP { get; set; }

        // Yes turns on the two-bar confirmation step and the PCL outputs. No makes the raw
        // breakout flag the setup by itself.
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo PriceConfirmation { get; set; }

        // AlertForAllSignals passes every setup straight through as a signal. Any other value
        // routes the setups through SignalRemove instead.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
        public AlertMethod SDS { get; set; }

        #endregion Parameters

        #region Outputs

        [Output("Resistance", Style = LineStyle.Dot, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Res { get { return _indicator.Res; } }        

        [Output("Support", Style = LineStyle.Dot, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries Sup { get { return _indicator.Sup; } }

        // Plotted so the confirmation price that the close must cross is visible on the chart.
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Dot, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.DarkPink, Style = LineStyle.Dot, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        // The override only forwards to the base property. It exists so the alert text and trigger
        // name can be attached to the long signal.
        [Alert("Long signal detected! Price has broken out above Resistance.", "others")]
        [Trigger("Long Signal")]
        public override ITriggerDataSeries LongSignal { get => base.LongSignal; set => base.LongSignal = value; }
        [Alert("Short signal detected! Price has broken out below Support.", "others")]
        [Trigger("Short Signal")]
        public override ITriggerDataSeries ShortSignal { get => base.ShortSignal; set => base.ShortSignal = value; }

        // These four series carry no output or trigger attribute. BarsSince, ValueWhen and
        // SignalRemove receive them as whole series rather than as one bar's value.
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion Outputs
        #endregion Properties

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<SupportAndResistanceIndicator>(p =>
            {
                p.Lbp = this.LBP;
            });

            C = CreateSeries(DataSeriesType.Close);
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // Raw long breakout flag, taken from the crossing test with close first and resistance
            // second. The short side swaps the order and tests against support.
            LongEntryCond1[index] = All.Cross(C, Res, index);

            // True while the latest breakout is at most two bars back, so a confirming close
            // counts only inside that window. A close crossing once BarsSince exceeds 2 no longer
            // sets up a trade.
            bool le_cond2 = All.BarsSince(LongEntryCond1, index) <= 2;

            // The confirmation level is only written during the 2-bar window and only when
            // PriceConfirmation is Yes; on other bars it is left unset.
            if (le_cond2 && PriceConfirmation == YesNo.Yes)
            {
                // Looks up H at the bar chosen by the breakout predicate with occurrence 1, so the
                // stored level is the high of a breakout bar rather than of the current bar.
                LongEntryCond3_PCL[index] = All.ValueWhen(H, index, 1,
                    (int i) => LongEntryCond1[i]);
            }
            
            // Computed on every bar, but the setup below uses it only when PriceConfirmation is
            // Yes.
            bool le_cond4 = All.Cross(C, LongEntryCond3_PCL, index);

            // When PriceConfirmation is No, the raw breakout alone sets up the trade. When it is
            // Yes, the close must cross the breakout bar's high within the window.
            LongSetup[index] = (PriceConfirmation == YesNo.No) ? LongEntryCond1[index] : (le_cond2 && le_cond4);

            // The short side mirrors the long side: support comes first in the crossing test, and
            // L replaces H for the confirmation price.
            ShortEntryCond1[index] = All.Cross(Sup, C, index);

            bool se_cond2 = All.BarsSince(ShortEntryCond1, index)  <= 2;

            if (se_cond2 && PriceConfirmation == YesNo.Yes)
            {
                ShortEntryCond3_PCL[index] = All.ValueWhen(L, index, 1,
                    (int i) => ShortEntryCond1[i]);
            }

            bool se_cond4 = All.Cross(ShortEntryCond3_PCL, C, index);

            ShortSetup[index] = (PriceConfirmation == YesNo.No) ? ShortEntryCond1[index] : (se_cond2 && se_cond4);

            // For example, under AlertForAllSignals a long setup on bar 50 becomes the long signal
            // on bar 50 directly. Under any other method it depends on what SignalRemove returns
            // given LongSetup and ShortSetup. The short line passes the same two series in swapped
            // order.
            LongSignal[index] = (SDS == AlertMethod.AlertForAllSignals) ? LongSetup[index]
                : All.SignalRemove(LongSetup, ShortSetup, index);

            ShortSignal[index] = (SDS == AlertMethod.AlertForAllSignals) ? ShortSetup[index]
                : All.SignalRemove(ShortSetup, LongSetup, index);

            // Runs after both signals are written for this bar.
            SetBuySellTriggers(index);
        }
    }
}
