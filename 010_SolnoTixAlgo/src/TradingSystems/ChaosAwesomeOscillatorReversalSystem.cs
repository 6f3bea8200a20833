/*
 * Trades turns in the Chaos Awesome Oscillator by crossing AO against a copy of itself shifted by
 * one index. OnInitialize builds the oscillator, whose AO, AORed and signal-line series are passed
 * through as outputs; only AOGreen and PrevAO are written here. Each OnCalculate call stores AO at
 * index + 1 into PrevAO and fills AOGreen. It then derives long and short signals from AO crossing
 * PrevAO in each direction, and calls SetBuySellTriggers last.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems {
    [
        TradingSystem(
            "Chaos Awesome Oscillator Reversal System",
            "{5E53858F-C390-42BD-B988-58B8FC3012F5}",
            Format = "Chaos Awesome Oscillator / Zero Cross System\r\nChaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%\r\nChaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
            IsOverlay = false,
            Description = @"
Overview

This trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Awesome Oscillator turns upwards

Long Exit = Chaos Awesome Oscillator turns downwards

Short Entry = Chaos Awesome Oscillator turns upwards

Short Exit = Chaos Accelerator Oscillator turns downwards

")]
    public class ChaosAwesomeOscillatorReversalSystem : ExtendedTradingSystem {                
        /// <summary>
        /// Created in OnInitialize; AO, AORed and AOSignal all read from it, so they cannot be used
        /// before that call.
        /// </summary>
        private ChaosAwesomeOscillatorIndicator _indicator;

        #region StaticParameters
        /// <summary>
        /// All four parameters are IsReadOnly and are copied to the indicator in OnInitialize.
        /// </summary>
        [Parameter(
            "Chaos AO Osc. Price",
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

        [Output(
            "AO-Green",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Aqua)]
        public IIndicatorDataSeries AOGreen { get; set; }

        /// <summary>
        /// Unlike AOGreen, the red half is taken ready-made from the indicator.
        /// </summary>
        [Output(
            "AO-Red",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries AORed { get { return _indicator.AORed; } }


        [Output(
            "AO-Signal Line",
            Style = LineStyle.Dash,
            Thickness = 1,
            Color = OutputColor.Blue)]
        public IIndicatorDataSeries AOSignal { get { return _indicator.SL; } }

        /// <summary>
        /// A lagged copy of AO, kept as a series so All.Cross can take it as an argument; it
        /// carries no Output attribute.
        /// </summary>
        public IIndicatorDataSeries PrevAO { get; set; }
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
            // Written before the Cross calls below, which read PrevAO at this index.
            PrevAO[index]   = AO[index + 1];
            // Keeps AO wherever it is not below its value at index + 1 and uses NaN elsewhere, so
            // falling bars leave a gap; for example, 1.5 after 1.2 is kept, while 1.1 after 1.2
            // becomes NaN.
            AOGreen[index]  = If(AO[index].GreaterOrEqual(AO[index + 1]), AO[index], double.NaN);                        
           
            // Generate entry signals.
            LongSignal[index]   = All.Cross(AO, PrevAO, index);
            // Swapping the arguments flips the direction: AO moving from below its shifted copy to
            // above it is a long signal, and the reverse is a short one.
            ShortSignal[index]  = All.Cross(PrevAO, AO, index);

            SetBuySellTriggers(index);
        } 
        #endregion
    }
}
