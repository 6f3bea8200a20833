/*
 * Plots Chande's QStick as a histogram split by direction and signals when it crosses zero.
 * OnInitialize creates the indicator from Period and MAType. Each OnCalculate call then colours
 * the bar by comparing QStick at index with its value at index + 1. It raises long and short
 * signals on zero crossings, sets trend flags from the sign, and passes the signals to
 * SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chande's QStick Cross System", "{670AD445-5C18-4F19-A3EC-F41FB8DB2CF1}", Format = @"Chande's QStick Cross System
QStick (%period%,%MAType%) = %CQS%", IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s QStick indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s QStick Histogram crosses above zero

Long Exit = Chande`s QStick Histogram crosses below zero

Short Entry = Chande`s QStick Histogram crosses below zero

Short Exit = Chande`s QStick Histogram crosses above zero

")]
    [LevelLine(0.0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class ChandesQStickCrossSystem : ExtendedTradingSystem
    {
        ChandesQStickIndicator _indicator;

        [Parameter("Chande's QStick Periods", ParameterType.Integer, DefaultValue = 8, MinValue = 1, MaxValue = 9999)]
        public Int32 Period { get; set; }

        [Parameter("Chande's QStick MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        /// <summary>
        /// For each bar, whichever of these two series fails its comparison gets NaN, which marks
        /// it as having no value.
        /// </summary>
        [Output("(CQS-Up)", Thickness = 2, Color = OutputColor.Green, Style = LineStyle.Histogram)]
        public IIndicatorDataSeries CQS_Up	{ get; set; }
        
        [Output("(CQS-Down)", Thickness = 2, Color = OutputColor.Red, Style = LineStyle.Histogram)]
        public IIndicatorDataSeries CQS_Down	{ get; set; }
        
        [Output("QStick", Thickness = 1, Color = OutputColor.Black, Style = LineStyle.Histogram)]
        public IIndicatorDataSeries CQS
        {
            get { return _indicator.CQS; }
        }

        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        [Trigger("QStick Long Trend")]
        public ITriggerDataSeries QsLongTrend { get; set; }
        
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        [Trigger("QStick Short Trend")]
        public ITriggerDataSeries QsShortTrend { get; set; }

        /// <summary>
        /// A constant zero series, so All.Cross can test the QStick against zero the same way it
        /// tests one series against another.
        /// </summary>
        readonly ConstantDataSeries Zero = new ConstantDataSeries(0);

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<ChandesQStickIndicator>(e =>
            {
                e.MAType = MAType;
                e.Period = Period;
            }
            );

        }

        protected override void OnCalculate(Int32 index)
        {
            var Qs = CQS[index];
            // The value at index + 1, which serves as the reference point for the up/down split.
            var QsPr = CQS[index + 1];
            

             // Example: Qs = 0.4 and QsPr = 0.2 gives CQS_Up = 0.4 and CQS_Down = NaN; equal
             // values go to CQS_Up.
             CQS_Up[index] = If(Qs.GreaterOrEqual(QsPr), Qs, Double.NaN);
             CQS_Down[index] = If(Qs.Less(QsPr), Qs, Double.NaN);

            // The QStick-first call is the upward crossing and the zero-first call is the downward
            // one.
            LongSignal[index] = All.Cross(CQS, Zero, index);
            ShortSignal[index] = All.Cross(Zero, CQS, index);

            // These use plain comparisons, so at exactly 0, or at NaN, both trend flags are false.
            QsLongTrend[index] = CQS[index] > 0; 
            QsShortTrend[index] = CQS[index] < 0; 

            SetBuySellTriggers(index);
        }
    }
}
