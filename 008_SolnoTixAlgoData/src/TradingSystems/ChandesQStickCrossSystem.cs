/*
 * Draws Chande's QStick with its values split into rising and falling plots, and signals long or
 * short when it crosses zero. OnInitialize builds the indicator from Period and MAType. Each
 * OnCalculate call compares the current QStick value with the previous bar to fill the coloured
 * plots, tests the zero crossings for the signals, sets the trend triggers by sign, and then calls
 * SetBuySellTriggers.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    ///     The "Chande's QStick (QS) Centerline Cross" trading system uses Chande's QStick
    ///     to generate signals for potential trading opportunities.
    ///     A "Long" signal is generated when Chande's QStick indicator crosses above its "0" level.
    ///     A "Short" signal is generated when Chande's QStick indicator crosses below its "0" level.
    /// </summary>
    /// <seealso cref="SolnoTix.Algo.Data.TradingSystems.ExtendedTradingSystem" />
    /// <seealso cref="IxneDor.Algo.Interfaces.ITriggerDataSeriesProvider" />
    [TradingSystem("Chande's QStick Cross System",
        "{670AD445-5C18-4F19-A3EC-F41FB8DB2CF1}",
        Description = @"
Overview

This trading system uses Chande`s QStick indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s QStick Histogram crosses above zero

Long Exit = Chande`s QStick Histogram crosses below zero

Short Entry = Chande`s QStick Histogram crosses below zero

Short Exit = Chande`s QStick Histogram crosses above zero

",
        Format = "Chande's QStick Cross System\nQStick (%period%,%MAType%) = %CQS%", IsOverlay = false)]
    [LevelLine(0, Style = LineStyle.Points, Color = OutputColor.Black)]
    public class ChandesQStickCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// This zero line is built when the object is constructed rather than in OnInitialize, and
        /// it is the second series in both crossing tests.
        /// </summary>
        private readonly ConstantDataSeries Zero = new ConstantDataSeries(0);
        private ChandesQStickIndicator _indicator;

        #region Parameters

        [Parameter("Chande's QStick Periods", ParameterType.Integer, DefaultValue = 8, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Chande's QStick MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        #endregion Parameters

        #region Output

        [Output("(CQS-Up)", Thickness = 2, Color = OutputColor.Green, Style = LineStyle.Dash)]
        public IIndicatorDataSeries CQS_Up { get; set; }

        [Output("(CQS-Down)", Thickness = 2, Color = OutputColor.Red, Style = LineStyle.Dash)]
        public IIndicatorDataSeries CQS_Down { get; set; }

        [Output("QStick", Thickness = 1, Color = OutputColor.Black, Style = LineStyle.Dash)]
        public IIndicatorDataSeries CQS => _indicator.CQS;

        #endregion Output

        [Trigger("QStick Long Trend")]
        public ITriggerDataSeries QsLongTrend { get; set; }

        [Trigger("QStick Short Trend")]
        public ITriggerDataSeries QsShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // CQS reads from this indicator, so it can be used only after this call.
            _indicator = CreateIndicator<ChandesQStickIndicator>(e =>
            {
                e.MAType = MAType;
                e.Period = Period;
            });
        }

        protected override void OnCalculate(int index)
        {
            var GetCQS = CQS[index];
            // index + 1 is the previous, older bar. With 0.4 now and 0.3 before, CQS_Up gets 0.4
            // and CQS_Down gets NaN, leaving a gap in the falling plot. When GreaterOrEqual holds,
            // the value goes to CQS_Up.
            var GetCQSPrev1 = CQS[index + 1];
            CQS_Up[index] = If(LogicalExtension.GreaterOrEqual(GetCQS, GetCQSPrev1), GetCQS, double.NaN);
            CQS_Down[index] = If(LogicalExtension.Less(GetCQS, GetCQSPrev1), GetCQS, double.NaN);
            // CQS first against Zero is the long crossing; the short test swaps the order.
            LongSignal[index] = All.Cross(CQS, Zero, index);
            ShortSignal[index] = All.Cross(Zero, CQS, index);
            // The signals fire only on a crossing bar, but these triggers hold on every bar with
            // QStick on that side of zero; a value of exactly 0 sets neither.
            QsLongTrend[index] = CQS[index] > 0;
            QsShortTrend[index] = CQS[index] < 0;
            SetBuySellTriggers(index);
        }
    }
}
