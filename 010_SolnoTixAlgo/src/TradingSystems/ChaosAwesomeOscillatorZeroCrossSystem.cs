/*
 * Computes per-bar signals from the Chaos Awesome Oscillator. OnInitialize builds the oscillator
 * from this system's four parameters and creates a constant zero series. OnCalculate then compares
 * the oscillator with that zero line on each bar: a cross over zero feeds the long signal, the
 * reverse cross feeds the short signal, and the oscillator's sign drives two trend triggers.
 * AOGreen is the only output filled here; the other outputs read straight from the indicator.
 * SetBuySellTriggers is called last, so it sees the signals written for the same bar.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chaos Awesome Oscillator / Zero Cross System", "{254A08F9-FFB3-4D2E-9EC7-15713F330B08}",
         Format =
             @"Chaos Awesome Oscillator / Zero Cross System
Chaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%
Chaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
         IsOverlay = false,
         Description = @"
Overview

This trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Awesome Oscillator crosses above zero

Long Exit = Chaos Awesome Oscillator crosses below zero

Short Entry = Chaos Awesome Oscillator crosses below zero

Short Exit = Chaos Accelerator Oscillator crosses above zero
		
")]
    public class ChaosAwesomeOscillatorZeroCrossSystem : ExtendedTradingSystem
    {
        private ChaosAwesomeOscillatorIndicator _indicator;
        private IDataSeries AOZero;

        [Parameter("Chaos AO Osc. Price", ParameterType.Enumeration, IsReadOnly = true, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Chaos AO Osc. Short MA Periods", ParameterType.Integer, IsReadOnly = true, DefaultValue = 5)]
        public int ShortMAPer { get; set; }

        [Parameter("Chaos AO Osc. Long MA Periods", ParameterType.Integer, IsReadOnly = true, DefaultValue = 34)]
        public int LongMAPer { get; set; }

        [Parameter("Chaos AO Osc. Signal MA Periods", ParameterType.Integer, IsReadOnly = true, DefaultValue = 5)]
        public int SignalMAPer { get; set; }

        [Output("AO", Color = OutputColor.Black, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries AO { get { return _indicator.AO; } }

        [Output("AO-Green", Color = OutputColor.Aqua, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries AOGreen { get; set; }

        [Output("AO-Red", Color = OutputColor.Red, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries AORed { get { return _indicator.AORed; } }

        [Output("AO-Signal Line", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries AOSignal { get { return _indicator.SL; } }

        [Trigger("Chaos AO Long Trend"), Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries AoLongTrend { get; set; }

        [Trigger("Chaos AO Short Trend"), Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries AoShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The parameter values are handed to the indicator once, when it is created here;
            // OnCalculate reads its series but does not set these values again.
            _indicator = CreateIndicator<ChaosAwesomeOscillatorIndicator>(e =>
            {
                e.Prc = PriceType;
                e.ShortMAPer = ShortMAPer;
                e.LongMAPer = LongMAPer;
                e.SignalMAPer = SignalMAPer;
            });

            // A flat series of zeros gives All.Cross and the trend comparisons a series to test
            // the oscillator against.
            AOZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Keeps AO where it is at least its value at index + 1 and stores NaN otherwise, so
            // only bars that held or rose are drawn in aqua. With AO 0.8 against 0.5 the bar shows
            // 0.8; against 1.0 it shows NaN. Equal values count as green.
            AOGreen[index] = If(AO[index].GreaterOrEqual(AO[index + 1]), AO[index], double.NaN);

            // The argument order sets the direction: AO against zero for the long cross, zero
            // against AO for the short cross.
            LongSignal[index] = All.Cross(AO, AOZero, index);
            ShortSignal[index] = All.Cross(AOZero, AO, index);

            // An AO of exactly zero sets neither trend trigger.
            AoLongTrend[index] = AO[index] > AOZero[index];
            AoShortTrend[index] = AO[index] < AOZero[index];

            SetBuySellTriggers(index);
        }
    }
}
