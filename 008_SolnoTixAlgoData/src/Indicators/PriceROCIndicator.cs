/*
 * Plots, for each bar, the percentage rate of change of the chosen price series over Period bars,
 * using the Indicators.Roc helper. The source series is created once in OnInitialize and indexed
 * on every OnCalculate call.
 */
using SolnoTix.Algo.Attributes;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Price Rate of Change Oscillator", "{350C5DBC-B6B7-44CD-8547-D08641017F31}",
        Format = "Price ROC (%Period%) = %Result%",
        IsOverlay = false,
        Description = @"Price Rate of Change

Overview:
The Price ROC shows the difference between the current price and the price one or more periods in the past.

Interpretation:
A 12-day Price ROC is most often used as an overbought/oversold indicator.")]
    public class PriceROCIndicator : Indicator
    {
        IDataSeries _barSeries;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// Unlike the pivot and PFE parameters, this attribute bounds the input to 1 through 200,
        /// with a default of 12.
        /// </summary>
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1, MaxValue = 200)]
        public int Period { get; set; }

        [Output("Price ROC", Thickness = 1, Color = OutputColor.Red, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Result { get; set; }

        protected override void OnInitialize()
        {
            _barSeries = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Percent mode is used here, whereas the PFE indicator calls Roc in Points mode.
            Result[index] = Indicators.Roc(index, _barSeries, Period, RocMode.Percent);
        }
    }
}
