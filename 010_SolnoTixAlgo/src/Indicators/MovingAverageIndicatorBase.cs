/*
 * Moving average shared by its subclasses. OnInitialize binds the chosen price series, and
 * OnCalculate asks Indicators.Mov for the average, then applies a percentage offset.
 */
using System;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    public abstract class MovingAverageIndicatorBase : Indicator
    {
        #region Parameters

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 200)]
        public int Period { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public virtual MovingAverageType MAType { get; set; }

        [Parameter("Vertical Shift %", ParameterType.Integer, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public int VShift { get; set; }

        [Parameter("Horizontal Shift", ParameterType.BarsForward, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int HShift { get; set; }

        #endregion

        #region Outputs

        public abstract IIndicatorDataSeries Result { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _barSeries;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            _barSeries = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // HShift is added to the index passed to Mov, so the value stored at index is the one
            // Mov gives for index + HShift.
            double ma = Indicators.Mov(index + HShift, _barSeries, Period, MAType);
            // VShift is a percentage: an average of 50 with VShift 10 gives 50 + 500 / 100 = 55,
            // and VShift -100 gives 0. ma is a double, so no integer division occurs.
            Result[index] = ma + ma * VShift / 100;
        }
        #endregion
    }
}
