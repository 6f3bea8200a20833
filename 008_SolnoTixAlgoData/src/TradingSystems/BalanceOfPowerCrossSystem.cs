/*
 * A trading system built on a smoothed Balance of Power child indicator. It signals long when BOP
 * crosses up through a constant zero series and short when it crosses down. It also marks on every
 * bar whether BOP sits above or below zero. Period and MAType are passed to the child as its
 * smoothing length and smoothing type. The cross signals then drive the four trading triggers
 * through SetBuySellTriggers.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Balance of Power Cross System", "{44DC6B99-11B8-4579-B1F9-61E01C6F73C0}",
        Format =
            "Balance of Power Cross System\nBOP (%Period%,%MAType%) = %BOP%", IsOverlay = false,
        Description = @"
Overview

This trading system uses the Balance of Power indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = BOP crosses above zero

Long Exit = BOP crosses below zero

Short Entry = BOP crosses below zero

Short Exit = BOP crosses above zero

")]
    public class BalanceOfPowerCrossSystem : ExtendedTradingSystem
    {
        private BalanceOfPowerIndicator _indicator;

        #region Parameters
        [Parameter("BOP Smoothing Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("BOP Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Weighted)]
        public MovingAverageType MAType { get; set; }
        #endregion

        #region Outputs

        [Output("Balance of Power", Color = OutputColor.Black, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries BOP
        {
            get { return _indicator.BOP; }
        }

        [Output("BOP Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries BopZero { get; private set; }
        #endregion

        #region Triggers

        [Trigger("BopLongTrend")]
        public ITriggerDataSeries BopLongTrend { get; set; }

        [Trigger("BopShortTrend")]
        public ITriggerDataSeries BopShortTrend { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // SmPer and SmType are set in the setup callback so that the child sees them before
            // its Initialize runs.
            _indicator = CreateIndicator<BalanceOfPowerIndicator>(i =>
            {
                i.SmPer = Period;
                i.SmType = MAType;
            });

            BopZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // The cross signals fire only on the bar where BOP changes side relative to zero.
            // Argument order decides which direction each call detects.
            LongSignal[index] = AnalysisTools.Cross(BOP, BopZero, index);
            ShortSignal[index] = AnalysisTools.Cross(BopZero, BOP, index);

            // These trend flags use only the current bar's values, so they stay true for as long
            // as BOP remains on one side of zero. They are outputs only and do not feed
            // SetBuySellTriggers.
            BopLongTrend[index] = BOP[index].Greater(BopZero[index]).ToBool();
            BopShortTrend[index] = BOP[index].Less(BopZero[index]).ToBool();

            SetBuySellTriggers(index);
        }
    }
}
