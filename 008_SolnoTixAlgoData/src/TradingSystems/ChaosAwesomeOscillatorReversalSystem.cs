/*
 * Builds a trading system on ChaosAwesomeOscillatorIndicator whose signals compare the AO series
 * with a copy of itself shifted by one position. OnInitialize configures the indicator from the
 * four read-only parameters. For each index, OnCalculate fills PrevAO and AOGreen, derives both
 * signals, and then calls SetBuySellTriggers. AO, AORed and AOSignal are read straight from the
 * indicator, so they exist only after OnInitialize.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Utilities;



    //Chaos Awesome Oscillator Reversal System
    [TradingSystem("Chaos Awesome Oscillator Reversal System", "{5E53858F-C390-42BD-B988-58B8FC3012F5}",
        Format = "Chaos Awesome Oscillator / Zero Cross System" +
                 "\nChaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%" +
                 "\nChaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
        IsOverlay = false,
        Description = "\nOverview" +
                      "\n\nThis trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities." +
                      "\n\nThe signals are generated using the following logic:" +
                      "\n\nLong Entry = Chaos Awesome Oscillator turns upwards" +
                      "\n\nLong Exit = Chaos Awesome Oscillator turns downwards" +
                      "\n\nShort Entry = Chaos Awesome Oscillator turns upwards" +
                      "\n\nShort Exit = Chaos Accelerator Oscillator turns downwards" +
                      "\n\n")]
    public class ChaosAwesomeOscillatorReversalSystem : ExtendedTradingSystem
    {
        //Private
        private ChaosAwesomeOscillatorIndicator _indicator;

        //Parameters
        [Parameter("Chaos AO Osc. Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// ShortMAPer, LongMAPer and SignalMAPer default to 5, 34 and 5. Together with PriceType,
        /// they are copied onto the indicator once in OnInitialize, so a later change to these
        /// properties does not reach the indicator already created.
        /// </summary>
        [Parameter("Chaos AO Osc. Short MA Periods",
            ParameterType.Integer,
            DefaultValue = 5, IsReadOnly = true)]
        public int ShortMAPer { get; set; }

        [Parameter("Chaos AO Osc. Long MA Periods",
            ParameterType.Integer,
            DefaultValue = 34, IsReadOnly = true)]
        public int LongMAPer { get; set; }

        [Parameter("Chaos AO Osc. Signal MA Periods",
            ParameterType.Integer,
            DefaultValue = 5, IsReadOnly = true)]
        public int SignalMAPer { get; set; }

        /// <summary>
        /// Each read dereferences _indicator, so reading AO before OnInitialize has assigned it
        /// throws NullReferenceException.
        /// </summary>
        [Output("AO",
            Style = LineStyle.Histogram,
            Color = OutputColor.Black,
            Thickness = 1)]
        public IIndicatorDataSeries AO => _indicator.AO;

        /// <summary>
        /// The one histogram this class computes itself, written by OnCalculate at every index from
        /// AO.
        /// </summary>
        [Output("AO-Green",
            Style = LineStyle.Histogram,
            Color = OutputColor.SpringGreen,
            Thickness = 1)]
        public IIndicatorDataSeries AOGreen { get; set; }

        [Output("AO-Red",
            Style = LineStyle.Histogram,
            Color = OutputColor.Red,
            Thickness = 1)]
        public IIndicatorDataSeries AORed => _indicator.AORed;

        [Output("AO-Signal Line",
            Style = LineStyle.Solid,
            Color = OutputColor.Blue,
            Thickness = 1)]
        public IIndicatorDataSeries AOSignal => _indicator.SL;

        /// <summary>
        /// Carries no Output attribute. At each index it holds AO[index + 1], which gives All.Cross
        /// AO shifted by one position.
        /// </summary>
        public IIndicatorDataSeries PrevAO { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // With the defaults, the indicator receives MedianPrice, 5, 34 and 5.
            _indicator = CreateIndicator<ChaosAwesomeOscillatorIndicator>(e =>
            {
                e.Prc = PriceType;
                e.ShortMAPer = ShortMAPer;
                e.LongMAPer = LongMAPer;
                e.SignalMAPer = SignalMAPer;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Example: AO[index] = 0.8 and AO[index + 1] = 0.5 store 0.5 in PrevAO[index].
            PrevAO[index] = AO[index + 1];
            // If receives three arguments: the GreaterOrEqual test (true for 0.8 against 0.5,
            // false for 0.4 against 0.5), then AO[index], then NaN.
            AOGreen[index] = If(LogicalExtension.GreaterOrEqual(AO[index], AO[index + 1]), AO[index], double.NaN);

            // ShortSignal passes the same two series in the opposite order, so both signals are
            // one test with the roles of AO and PrevAO swapped.
            LongSignal[index] = All.Cross(AO, PrevAO, index);
            ShortSignal[index] = All.Cross(PrevAO, AO, index);

            // Called only after both signal series have been assigned for this index.
            SetBuySellTriggers(index);
        }
    }
}
