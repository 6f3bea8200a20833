/*
 * Computes an RSI from the chosen price and period count through a child indicator, then builds
 * middle, upper and lower Bollinger-style bands over that RSI series rather than over price.
 * OnInitialize creates the indicator and the constant 70, 30 and 50 reference lines. OnCalculate
 * then fills the three band series one index at a time from RSIndex. The derived breakout system
 * calls base.OnCalculate first, so the bands at an index exist before its own cross tests read
 * them.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    public class RSIBollingerBandsBase : TradableTradingSystem
    {
        #region INPUT PARAMETERS

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType rsipr { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int rsiper { get; set; }

        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int tPr { get; set; }

        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType ma { get; set; }

        [Parameter("Bollinger Bands Std. Deviations", ParameterType.Double, DefaultValue = 2.0, MinValue = 0.1, MaxValue = 9999)]
        public double D { get; set; }

        #endregion

        #region OUTPUT SERIES

        [Output("RSI", Color = OutputColor.BlueViolet, Thickness = 2, Style = Enums.LineStyle.Solid)]
        public IIndicatorDataSeries RSIndex
        {
            // Reads straight through to the child indicator, so it can only be used after
            // OnInitialize has assigned _indicator.
            get { return _indicator.RsIndex; }
        }

        [Output("RSI OB Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Mid Level", Color = OutputColor.Grey, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RSIOSLevel { get; private set; }

        [Output("B-Bands Middle Band", Color = OutputColor.Aqua, Style = Enums.LineStyle.Dash)]
        public IIndicatorDataSeries MB { get; set; }

        [Output("B-Bands Upper Band", Color = OutputColor.Aqua, Style = Enums.LineStyle.Solid)]
        public IIndicatorDataSeries UB { get; set; }

        [Output("B-Bands Lower Band", Color = OutputColor.Aqua, Style = Enums.LineStyle.Solid)]
        public IIndicatorDataSeries LB { get; set; }

        #endregion	

        private RelativeStrengthIndexIndicator _indicator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only the RSI price source and period count go to the indicator; the band inputs stay
            // here because the bands are computed in OnCalculate.
            this._indicator = CreateIndicator<RelativeStrengthIndexIndicator>(p =>
            {
                p.Price = this.rsipr;
                p.Tpr = this.rsiper;
            });

            // These levels are fixed numbers, not inputs, so changing them means editing these
            // three calls.
            RSIOBLevel = CreateConstantSeries(70);
            RSIOSLevel = CreateConstantSeries(30);
            RSIMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(int index)
        {
            // All three bands use the same tPr window and ma type over RSIndex. The last BBands
            // argument picks the band: 0 for the value stored in UB, 1 for LB. D sets the band
            // width in standard deviations, 2.0 by default.
            MB[index] = All.Mov(index, RSIndex, this.tPr, this.ma);
            UB[index] = All.BBands(index, RSIndex, this.tPr, this.ma, this.D, 0);
            LB[index] = All.BBands(index, RSIndex, this.tPr, this.ma, this.D, 1);
        }
    }
}
