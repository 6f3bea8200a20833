/*
 * Shared engine for the Bollinger Bands systems. At each index it computes the middle, upper and
 * lower bands from the chosen price series, then calls IntermediateCalculations, where a subclass
 * fills LongSetup and ShortSetup. Finally it derives LongSignal and ShortSignal from those setups
 * before setting the trading triggers. The bands are written before the hook runs because
 * subclasses read UB and LB at the same index. C, H and L are created here for subclasses,
 * independent of the Price parameter used for the bands.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class BollingerBandsSystemBase : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [Parameter("Bollinger Bands Std. Deviations", ParameterType.Double, DefaultValue = 2, MinValue = 0.0001, MaxValue = 10)]
        public double StandardDeviations { get; set; }

        [Parameter(name: "Method for Generating Signals", type: ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Outputs

        [Output("B-Bands Middle Band", Color = OutputColor.LightGray, Style = LineStyle.Dash)]
        public IIndicatorDataSeries MB { get; set; }

        [Output("B-Bands Upper Band", Color = OutputColor.LightGray, Style = LineStyle.Solid)]
        public IIndicatorDataSeries UB { get; set; }

        [Output("B-Bands Lower Band", Color = OutputColor.LightGray, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LB { get; set; }

        #endregion

        #region Triggers/Alerts

        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion


        private IDataSeries _price;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // The bands use the user-selected Price series, while C, H and L always hold the raw
            // Close, High and Low.
            _price = CreateSeries(Price);
            C = CreateSeries(DataSeriesType.Close);
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);

        }

        protected override void OnCalculate(int index)
        {
            MB[index] = Indicators.Mov(index, _price, Period, MAType);
            // The last BBands argument selects the band: the call with 0 is stored as the upper
            // band and the call with 1 as the lower band.
            UB[index] = Indicators.BBands(index, _price, Period, MAType, StandardDeviations, 0);
            LB[index] = Indicators.BBands(index, _price, Period, MAType, StandardDeviations, 1);

            IntermediateCalculations(index);

            // With AlertForAll, every setup passes through unchanged. Otherwise SignalRemove
            // filters each setup against the opposite one, with its arguments swapped for the
            // short side.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], AnalysisTools.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], AnalysisTools.SignalRemove(ShortSetup, LongSetup, index));

            SetBuySellTriggers(index);
        }

        /// <summary>
        /// The default does nothing, which leaves both setups unwritten. Each system shown here
        /// overrides it.
        /// </summary>
        protected virtual void IntermediateCalculations(int index)
        {
        }

        protected IDataSeries C;
        protected IDataSeries H;
        protected IDataSeries L;
    }
}
