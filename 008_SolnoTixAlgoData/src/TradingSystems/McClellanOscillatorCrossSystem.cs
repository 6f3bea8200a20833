/*
 * Turns the McClellan Oscillator into zero-line signals. OnInitialize builds a
 * McClellanOscillatorIndicator from the price, short period, long period and moving-average type
 * parameters, plus a constant zero series. Each OnCalculate call compares the oscillator with that
 * zero series. Crossings set the long and short signals, and the side of zero sets the trend
 * triggers, before SetBuySellTriggers runs.
 */
using System;
using System.ComponentModel;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("McClellan Oscillator Cross System", "{86B05E53-90C4-4A65-BF08-166E0F12553D}", Format = "McClellan Oscillator Cross System\nMcClellan Osc. (%Pr%,%Sh%,%Lg%,%Mat%) = %McClOsc%",
        IsOverlay = false, Description = "\nOverview\n\nThis trading system uses the McClellan Oscillator to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = McClellan Oscillator crosses above zero\n\nLong Exit = McClellan Oscillator crosses below zero\n\nShort Entry = McClellan Oscillator crosses below zero\n\nShort Exit = McClellan Oscillator crosses above zero\n")]
    public class McClellanOscillatorCrossSystem : ExtendedTradingSystem
    {
        [Parameter("McClellan Osc. Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("McClellan Osc. Short MA Periods", ParameterType.Integer , DefaultValue = 19, MinValue = 1, MaxValue = 9999)]
        public int Sh { get; set; }

        [Parameter("McClellan Osc. Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1, MaxValue = 9999)]
        public int Lg { get; set; }

        [Parameter("McClellan Osc. MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Mat { get; set; }

        /// <summary>
        /// Assigned in OnInitialize. The McClOsc getter dereferences it, so that output cannot be
        /// read before initialization.
        /// </summary>
        private Data.Indicators.McClellanOscillatorIndicator _indicator;

        [Output("McClellan Osc.", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries McClOsc { get { return _indicator.McClOsc; } }

        [Output("McClellan Osc. Zero Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries McClOscZero { get; private set; }

        [Trigger("McClellan Osc. Long Trend")]
        public ITriggerDataSeries McClOscLongTrend { get; set; }

        [Trigger("McClellan Osc. Short Trend")]
        public ITriggerDataSeries McClOscShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each parameter reaches the indicator only through this lambda, so a new parameter
            // needs its own line here.
            _indicator = CreateIndicator<Data.Indicators.McClellanOscillatorIndicator>((i) =>
            {
                i.LongPeriod = Lg;
                i.ShortPeriod = Sh;
                i.PriceType = Pr;
                i.MAType = Mat;
            });

            McClOscZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction: the oscillator first tests the upward cross, and
            // zero first on the next line tests the downward one.
            LongSignal[index] = All.Cross(McClOsc, McClOscZero, index);
            ShortSignal[index] = All.Cross(McClOscZero, McClOsc, index);

            // Trends use strict comparisons on the current bar only. At 0.5 the long trend is set
            // and at -0.5 the short trend is set. At exactly 0, or when the value is NaN, neither
            // is set.
            McClOscLongTrend[index] = McClOsc[index] > McClOscZero[index];
            McClOscShortTrend[index] = McClOsc[index] < McClOscZero[index];

            // Called after all four series for this bar are set.
            SetBuySellTriggers(index);
        }
    }
}
