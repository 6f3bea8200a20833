/*
 * Builds a Polarized Fractal Efficiency indicator from the price, period and smoothing parameters
 * and turns its level crossings into long and short signals. OnInitialize creates the indicator
 * and three constant series: zero, the long level and the short level. OnCalculate compares Pfe
 * against these series on every bar. Crosses become setups, SDS decides whether they pass straight
 * through or go through All.SignalRemove, and trend triggers mark PFE above or below zero before
 * SetBuySellTriggers runs.
 */
#region Imported Types

using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Polarized Fractal Efficiency Cross System",
        "{90AB3B27-3BD0-4E26-9D32-E9C38DCF1AF9}",
        Format = "Polarized Fractal Efficiency Cross System\nPFE (%Price%,%length%,%smooth%) = %Pfe%, PFE LL = %PFELL%, PFE SL = %PFESL%",
        IsOverlay = false,
        Description =
@"
Overview

This trading system uses the Polarized Fractal Efficiency indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Polarized Fractal Efficiency crosses above its Long Entry Level

Short Signal = Polarized Fractal Efficiency crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class PolarizedFractalEfficiencyCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize; Pfe reads through it, so outputs are usable only after
        /// initialization.
        /// </summary>
        PolarizedFractalEfficiencyIndicator _indicator;

        [Parameter("PFE Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Unlike the entry levels, Length and Smooth carry no MinValue or MaxValue and are handed
        /// unchanged to the indicator.
        /// </summary>
        [Parameter("PFE Periods", ParameterType.Integer, DefaultValue = 10)]
        public int Length { get; set; }

        [Parameter("PFE Smoothing Periods", ParameterType.Integer, DefaultValue = 5)]
        public int Smooth { get; set; }

        /// <summary>
        /// The long level ranges 0 to 100 and the short level -100 to 0, and both default to 0.
        /// With the defaults, both levels sit on the mid line, so both setups test crossings of
        /// zero.
        /// </summary>
        [Parameter("PFE Long Entry Level", ParameterType.Integer, DefaultValue = 0, MinValue = 0, MaxValue = 100)]
        public int PFELL { get; set; }

        [Parameter("PFE Short Entry Level", ParameterType.Integer, DefaultValue = 0, MinValue = -100, MaxValue = 0)]
        public int PFESL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("PFE", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.OceanBlue)]
        public IIndicatorDataSeries Pfe { get { return _indicator.Pfe; } }

        /// <summary>
        /// Fixed at 0; the trend triggers use this line, not the entry levels.
        /// </summary>
        [Output("PFE Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries PfeMidLevel { get; private set; }

        [Output("PFE Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries PFELLevel { get; private set; }

        [Output("PFE Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries PFESLevel { get; private set; }

        [Trigger("PFE Long Trend")]
        public ITriggerDataSeries PfeLongTrend { get; set; }

        [Trigger("PFE Short Trend")]
        public ITriggerDataSeries PfeShortTrend { get; set; }

        /// <summary>
        /// Raw level crosses before signal-method filtering; there is no trigger attribute, so they
        /// are not published directly.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<PolarizedFractalEfficiencyIndicator>(i =>
            {
                i.Price = Price;
                i.Length = Length;
                i.Smooth = Smooth;
            });

            PfeMidLevel = CreateConstantSeries(0d);

            // PFELL is an int read when OnInitialize runs, so the level is a flat line at that
            // value; PFELL = 20 gives a constant 20.
            PFELLevel = CreateConstantSeries(PFELL);

            PFESLevel = CreateConstantSeries(PFESL);
        }

        protected override void OnCalculate(int index)
        {
            // Long tests Pfe against the long level, and short swaps operand order against the
            // separate short level.
            LongSetup[index] = All.Cross(Pfe, PFELLevel, index); // generates a trigger/signal and plots where PFE crosses above or below it`s Long Entry Level

            ShortSetup[index] = All.Cross(PFESLevel, Pfe, index); // generates a trigger/signal and plots where PFE crosses above or below it`s Short Entry Level

            // With AlertForAll each setup is copied as is; otherwise All.SignalRemove receives the
            // setup and the opposite setup.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Strict comparison with zero, so a bar at exactly 0 sets neither trend trigger.
            PfeLongTrend[index] = Pfe[index] > PfeMidLevel[index];

            PfeShortTrend[index] = Pfe[index] < PfeMidLevel[index];

            // Called last, after both signals and both trend triggers for this index are written.
            SetBuySellTriggers(index);
        }
    }
}
