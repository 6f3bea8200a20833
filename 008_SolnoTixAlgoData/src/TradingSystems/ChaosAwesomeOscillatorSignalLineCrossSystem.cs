/*
 * Generates long and short signals by comparing the Chaos Awesome Oscillator's AO series with the
 * indicator's SL series, exposed here as AOSignal. OnInitialize builds the indicator from the
 * read-only parameters. For each index, OnCalculate writes the AOGreen histogram, derives both
 * signals through All.Cross, and then calls SetBuySellTriggers. AO, AORed and AOSignal forward to
 * the indicator and can be read only after OnInitialize has assigned _indicator.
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



    //Chaos Awesome Oscillator / Signal Line Cross System
    [TradingSystem("Chaos Awesome Oscillator / Signal Line Cross System", "{8C2CCF17-5905-4DB3-AFA5-6DA973BB074A}",
        Format = "Chaos Awesome Oscillator / Signal Line Cross System" +
                 "\nChaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%" +
                 "\nChaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
        IsOverlay = false,
        Description = "\nOverview" +
                      "\n\nThis trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities." +
                      "\n\nThe signals are generated using the following logic:" +
                      "\n\nLong Entry = Chaos Awesome Oscillator crosses above its Signal Line" +
                      "\n\nLong Exit = Chaos Awesome Oscillator crosses below its Signal Line" +
                      "\n\nShort Entry = Chaos Awesome Oscillator crosses below its Signal Line" +
                      "\n\nShort Exit = Chaos Accelerator Oscillator crosses above its Signal Line" +
                      "\n\n")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Solid)]
    public class ChaosAwesomeOscillatorSignalLineCrossSystem : ExtendedTradingSystem
    {
        //Private data
        private ChaosAwesomeOscillatorIndicator _indicator;

        //Parameters
        [Parameter("Chaos AO Osc.Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// The defaults are 5 here, 34 for LongMAPer and 5 for SignalMAPer. Each value is copied
        /// onto the indicator only in OnInitialize.
        /// </summary>
        [Parameter("Chaos AO Osc. Short MA Periods",
            ParameterType.Integer,
            DefaultValue = 5, IsReadOnly = true)]
        public int ShortMAPer { get; set; }

        [Parameter("Chaos AO Osc. Long MA Periods",
            ParameterType.Integer,
            DefaultValue = 34, IsReadOnly = true)]
        public int LongMAPer { get; set; }

        /// <summary>
        /// Passed to the indicator as SignalMAPer. AOSignal, the series both signals compare AO
        /// against, comes from that indicator's SL.
        /// </summary>
        [Parameter("Chaos AO Osc. Signal MA Periods",
            ParameterType.Integer,
            DefaultValue = 5, IsReadOnly = true)]
        public int SignalMAPer { get; set; }

        /// <summary>
        /// An expression-bodied property, so it throws NullReferenceException if read while
        /// _indicator is still null.
        /// </summary>
        [Output("AO",
            Style = LineStyle.Histogram,
            Color = OutputColor.Black,
            Thickness = 1)]
        public IIndicatorDataSeries AO => _indicator.AO;

        /// <summary>
        /// Holds no indicator data of its own; OnCalculate fills it at each index.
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

        /// <summary>
        /// The second series in every All.Cross call here, for both the long and the short side.
        /// </summary>
        [Output("AO-Signal Line",
            Style = LineStyle.Solid,
            Color = OutputColor.Blue,
            Thickness = 1)]
        public IIndicatorDataSeries AOSignal => _indicator.SL;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Copies PriceType into the indicator's Prc property and the three periods into the
            // matching properties.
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
            // If is given the GreaterOrEqual test of AO[index] against AO[index + 1], then
            // AO[index], then NaN. With 1.2 against 0.9 the test is true; with 0.7 against 0.9 it
            // is false.
            AOGreen[index] = If(LogicalExtension.GreaterOrEqual(AO[index], AO[index + 1]), AO[index], double.NaN);

            // ShortSignal uses the same pair with the arguments swapped, so the long and short
            // sides differ only in argument order.
            LongSignal[index] = All.Cross(AO, AOSignal, index);
            ShortSignal[index] = All.Cross(AOSignal, AO, index);

            // Runs last, after both signals for this index have been assigned.
            SetBuySellTriggers(index);
        }
    }
}
