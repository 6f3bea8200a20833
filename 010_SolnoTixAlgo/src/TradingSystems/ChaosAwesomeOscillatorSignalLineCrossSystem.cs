/*
 * Trades crossings between the Chaos Awesome Oscillator and its signal line, both read from one
 * oscillator instance built in OnInitialize. OnCalculate fills the AOGreen histogram by comparing
 * AO with its value at index + 1. It sets a long signal when AO crosses above the signal line and
 * a short signal on the reverse cross, then calls SetBuySellTriggers. The level line at zero is
 * drawn for reference; no signal here depends on it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems {
    [LevelLine(
        0,
        Style = LineStyle.Dash,
        Color = OutputColor.Black)]
    [
        TradingSystem(
            "Chaos Awesome Oscillator / Signal Line Cross System",
            "{8C2CCF17-5905-4DB3-AFA5-6DA973BB074A}",
            Format = "Chaos Awesome Oscillator / Signal Line Cross System\nChaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%\nChaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
            IsOverlay = false,
            Description = @"
Overview

This trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Awesome Oscillator crosses above its Signal Line

Long Exit = Chaos Awesome Oscillator crosses below its Signal Line

Short Entry = Chaos Awesome Oscillator crosses below its Signal Line

Short Exit = Chaos Accelerator Oscillator crosses above its Signal Line

")]
    public class ChaosAwesomeOscillatorSignalLineCrossSystem : ExtendedTradingSystem {                
        /// <summary>
        /// Supplies AO, AORed and the signal line SL; the outputs read it directly, so they need
        /// OnInitialize to have run.
        /// </summary>
        private ChaosAwesomeOscillatorIndicator _indicator;

        #region StaticParameters
        /// <summary>
        /// All four parameters are IsReadOnly and are copied to the indicator in OnInitialize; the
        /// period defaults are 5, 34 and 5.
        /// </summary>
        [Parameter(        
            "Chaos AO Osc.Price",
            ParameterType.Enumeration,            
            DefaultValue = DataSeriesType.MedianPrice,
            IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        [Parameter(
            "Chaos AO Osc. Short MA Periods",
            ParameterType.Integer,
            DefaultValue = 5,
            IsReadOnly = true)]
        public int ShortMAPer { get; set; }

        [Parameter(
            "Chaos AO Osc. Long MA Periods",
            ParameterType.Integer,
            DefaultValue = 34,
            IsReadOnly = true)]
        public int LongMAPer { get; set; }

        [Parameter(
            "Chaos AO Osc. Signal MA Periods",
            ParameterType.Integer,
            DefaultValue = 5,
            IsReadOnly = true)]
        public int SignalMAPer { get; set; }
        #endregion

        #region Outputs
        [Output(
            "AO",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Black)]
        public IIndicatorDataSeries AO { get { return _indicator.AO; } }

        /// <summary>
        /// Filled here rather than taken from the indicator, unlike AORed.
        /// </summary>
        [Output(
            "AO-Green",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Aqua)]
        public IIndicatorDataSeries AOGreen { get; set; }

        [Output(
            "AO-Red",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries AORed { get { return _indicator.AORed; } }


        /// <summary>
        /// Maps to the indicator's SL series, the line that AO is crossed against.
        /// </summary>
        [Output(
            "AO-Signal Line",
            Style = LineStyle.Dash,
            Thickness = 1,
            Color = OutputColor.Blue)]
        public IIndicatorDataSeries AOSignal { get { return _indicator.SL; } }
        #endregion

        #region Overrides Functions
        protected override void OnInitialize() {
            base.OnInitialize();

            // Create indicator instances.
            _indicator = CreateIndicator<ChaosAwesomeOscillatorIndicator>(
                e => {
                    e.Prc           = PriceType;
                    e.ShortMAPer    = ShortMAPer;
                    e.LongMAPer     = LongMAPer;
                    e.SignalMAPer   = SignalMAPer;
                });            
        }

        protected override void OnCalculate(int index) {
            // AO at or above its value at index + 1 is kept and anything lower becomes NaN; for
            // example, 0.8 against 0.8 is kept as a tie.
            AOGreen[index]  = If(AO[index].GreaterOrEqual(AO[index + 1]), AO[index], double.NaN);                        
           
            // Generate entry signals.
            LongSignal[index]   = All.Cross(AO, AOSignal, index);
            // With AOSignal first, the call detects the signal line rising above AO, which is the
            // same as AO crossing below it, so this is the short side.
            ShortSignal[index]  = All.Cross(AOSignal, AO, index);

            // Runs last, so both signals for this index are already set.
            SetBuySellTriggers(index);
        } 
        #endregion
    }
}
