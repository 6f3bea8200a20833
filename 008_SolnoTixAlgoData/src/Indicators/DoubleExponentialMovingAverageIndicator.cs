/*
 * Computes the double exponential moving average: twice a moving average of price, minus a moving
 * average of that same average. The price series comes from PriceType, built once in OnInitialize.
 * On each bar, OnCalculate stores the first average in the MA series so the second average can be
 * taken over it, then writes the combination to Dema. Despite the name, both passes use whichever
 * MAType is set.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Moving Average - Double Exponential (DEMA)", "{18FE31BC-C404-4D6E-89CC-DF4A2DBEDE38}",
    Format = "DEMA (%PriceType%,%Period%,%MAType%) = %Dema%",
    IsOverlay = true,
    Description = @"
Double Exponential Moving Average (DEMA)

Overview

Developed by Patrick Mulloy and introduced in the February 1994 issue of Technical Analysis of Stocks & Commodities magazine, this trend indicator is an acronym standing for ""Double Exponential Moving Average"". DEMA was designed to lessen the lag of a regular exponential moving average. It is a composite of a single exponential MA and a double exponential MA that produces less lag than its two components individually; it is NOT a moving average of a moving average.

Interpretation

The DEMA can be used in place of traditional moving averages. Please refer to the ""Moving Average"" indicator for additional details.		
")]
    public class DoubleExponentialMovingAverageIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("MA Price", DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("MA Type", DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("(Dema)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Orange)]
        public IIndicatorDataSeries Dema { get; set; }

        /// <summary>
        /// Not marked as an output. It holds the first-pass average so that the second Mov call has
        /// a series to average.
        /// </summary>
        public IIndicatorDataSeries MA { get; set; }

        protected override void OnInitialize()
        {
            _price = this.CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            var ma = this.Indicators.Mov(index, _price, this.Period, this.MAType);
            // Written before the next line because the second average covers this index of MA.
            this.MA[index] = ma;
            // With a first average of 10 and an average-of-average of 9, the result is 2 * 10 - 9
            // = 11.
            this.Dema[index] = 2 * ma - this.Indicators.Mov(index, this.MA, this.Period, this.MAType);
        }
    }
}
