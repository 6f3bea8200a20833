/*
 * Computes an RSI from a selectable price series and then builds Bollinger Bands over the RSI
 * values instead of over price, for the RSI breakout and reversal systems to build on.
 * OnInitialize creates the RSI indicator from rsipr and rsiper, plus three reference lines.
 * OnCalculate then fills MB, UB and LB at each index from RSIndex, using tPr periods, the ma
 * averaging type and D deviations. The breakout and reversal systems call base.OnCalculate before
 * reading the bands at the same index.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.TradingSystems
{

#pragma warning disable 1591
    /// <summary>
    /// Base class for RSI Bollinger Bands systems
    /// </summary>
    public class RSIBollingerBandsBase : TradableTradingSystem
    {
        #region Parameters

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType rsipr { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int rsiper { get; set; }

        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int tPr { get; set; }

        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType ma { get; set; }

        /// <summary>
        /// Deviation multiplier handed to All.BBands for both the upper and the lower band.
        /// </summary>
        [Parameter("Bollinger Bands Std. Deviations", ParameterType.Double, DefaultValue = 2.0, MinValue=0.1, MaxValue=9999)]
        public double D { get; set; }

        #endregion

        #region Indicators

        /// <summary>
        /// Assigned only in OnInitialize; RSIndex reads through it, so touching RSIndex earlier
        /// throws a NullReferenceException.
        /// </summary>
        private RelativeStrengthIndexIndicator _indicator;

        #endregion

        #region Outputs

        [Output("RSI", Color = OutputColor.DarkViolet, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries RSIndex
        {
            get { return _indicator.RsIndex; }
        }

        [Output("RSI OB Level", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Mid Level", Color = OutputColor.Gray, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RSIOSLevel { get; private set; }

        [Output("B-Bands Middle Band", Color = OutputColor.Teal, Style = LineStyle.Dot)]
        public IIndicatorDataSeries MB { get; set; }

        [Output("B-Bands Upper Band", Color = OutputColor.Teal, Style = LineStyle.Solid)]
        public IIndicatorDataSeries UB { get; set; }

        [Output("B-Bands Lower Band", Color = OutputColor.Teal, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LB { get; set; }

        #endregion

        #region Initialize
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(p =>
            {
                p.Price = rsipr;
                p.Tpr = rsiper;
            });

            // The 70, 30 and 50 lines are fixed values, tied to no parameter, and are drawn
            // alongside the RSI.
            RSIOBLevel = CreateConstantSeries(70);
            RSIOSLevel = CreateConstantSeries(30);
            RSIMidLevel = CreateConstantSeries(50);
        }

        #endregion

        #region On Calculate

        protected override void OnCalculate(int index)
        {
            // The middle band is the ma-type moving average of the RSI over tPr bars.
            MB[index] = All.Mov(index, RSIndex, tPr, ma);
            // The BBType value is cast to int to pick which band All.BBands returns; UB and LB
            // share every other argument, so they differ only in that selector.
            UB[index] = All.BBands(index, RSIndex, tPr, ma, D, (int)BBType.UpperBand);
            LB[index] = All.BBands(index, RSIndex, tPr, ma, D, (int)BBType.LowerBand);
        }

        #endregion
    }


#pragma warning restore 1591
}
