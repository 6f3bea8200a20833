/*
 * Generates signals from the Chaos Awesome Oscillator against a constant zero series, and also
 * exposes two trend triggers that report the sign of AO at each index. OnInitialize builds the
 * indicator from the parameters and then creates AOZero. OnCalculate depends on both: it writes
 * AOGreen, the two cross signals and the two trend flags, then calls SetBuySellTriggers. AO, AORed
 * and AOSignal forward to the indicator and throw NullReferenceException if read before
 * OnInitialize.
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



    //Chaos Awesome Oscillator / Zero Cross System
    [TradingSystem("Chaos Awesome Oscillator / Zero Cross System", "{254A08F9-FFB3-4D2E-9EC7-15713F330B08}",
        Format = "Chaos Awesome Oscillator / Zero Cross System" +
                 "\nChaos AO Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%) = %AO%" +
                 "\nChaos AO Signal Line (%SignalMaPer%) = %AOSignal%",
        IsOverlay = false,
        Description = "\nOverview" +
                      "\n\nThis trading system uses the Chaos Awesome Oscillator to generate signals for potential trading opportunities." +
                      "\n\nThe signals are generated using the following logic:" +
                      "\n\nLong Entry = Chaos Awesome Oscillator crosses above zero" +
                      "\n\nLong Exit = Chaos Awesome Oscillator crosses below zero" +
                      "\n\nShort Entry = Chaos Awesome Oscillator crosses below zero" +
                      "\n\nShort Exit = Chaos Accelerator Oscillator crosses above zero" +
                      "\n\t\t\n")]
    public class ChaosAwesomeOscillatorZeroCrossSystem : ExtendedTradingSystem
        {
        //Private data
        private ChaosAwesomeOscillatorIndicator _indicator;
        /// <summary>
        /// A constant series of 0.0, so zero can be passed where All.Cross takes a series. It stays
        /// null until OnInitialize creates it.
        /// </summary>
        private IDataSeries AOZero;

        //Parameters
        [Parameter("Chaos AO Osc. Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// Default 5, with LongMAPer defaulting to 34. These values, along with PriceType and
        /// SignalMAPer, reach the indicator only through the configuration lambda in OnInitialize.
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
        /// Each read goes through _indicator, so AO is usable only once OnInitialize has run.
        /// </summary>
        [Output("AO",
            Style = LineStyle.Histogram,
            Color = OutputColor.Black,
            Thickness = 1)]
        public IIndicatorDataSeries AO => _indicator.AO;

        /// <summary>
        /// The only output histogram computed in this class rather than taken from the indicator.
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
        /// Written at every index: true only when AO[index] is strictly above zero.
        /// </summary>
        [Trigger("Chaos AO Long Trend")]
        public ITriggerDataSeries AoLongTrend { get; set; }

        /// <summary>
        /// True only when AO[index] is strictly below zero, so at exactly 0 both trend triggers are
        /// false.
        /// </summary>
        [Trigger("Chaos AO Short Trend")]
        public ITriggerDataSeries AoShortTrend { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<ChaosAwesomeOscillatorIndicator>(e =>
            {
                e.Prc = PriceType;
                e.ShortMAPer = ShortMAPer;
                e.LongMAPer = LongMAPer;
                e.SignalMAPer = SignalMAPer;
            });

            // Created after the indicator. OnCalculate reads AOZero on every call, so OnCalculate
            // needs this step to have run first.
            AOZero = CreateConstantSeries(0.0);
        }

        protected override void OnCalculate(int index)
        {
            // If is given GreaterOrEqual of AO[index] against AO[index + 1], then AO[index], then
            // NaN. Example: -0.2 against -0.5 tests true.
            AOGreen[index] = If(LogicalExtension.GreaterOrEqual(AO[index], AO[index + 1]), AO[index], double.NaN);

            // The short signal swaps the two series, testing AO against zero with the roles
            // reversed.
            LongSignal[index] = All.Cross(AO, AOZero, index);
            ShortSignal[index] = All.Cross(AOZero, AO, index);

            // Example: AO = 0.3 sets AoLongTrend true and AoShortTrend false; AO = -0.3 gives the
            // opposite. These are plain double comparisons, so a NaN AO makes both false.
            AoLongTrend[index] = AO[index] > AOZero[index];
            AoShortTrend[index] = AO[index] < AOZero[index];

            // Called after all four trigger series have been assigned for this index.
            SetBuySellTriggers(index);
        }
    }
}
