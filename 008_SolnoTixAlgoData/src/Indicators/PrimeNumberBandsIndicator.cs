/*
 * Draws two lines per bar from the high and low series. Bottom is the first value at or below the
 * truncated low for which All.IsPrimeNumer returns true, and Top is the first such value at or
 * above the truncated high. Both searches step one integer at a time, so their length grows with
 * the price level.
 */
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Prime Number Bands Indicator", "{969CC83E-F0C3-4BFB-8349-52B661E418DC}", IsOverlay = false,
        Format ="Prime Number Bands = %Top%",
        Description = @"
Prime Number Oscillator Indicator
")]
    public class PrimeNumberBandsIndicator : Indicator
    {
        IDataSeries _hSeries;

        IDataSeries _lSeries;

        [Output("Prime Number Bands Top", Thickness = 1, Color = OutputColor.Green, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Top { get; set; }

        [Output("Prime Number Bands Bottom", Thickness = 1, Color = OutputColor.LightSeaGreen, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Bottom { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);
            // The cast drops the fraction, and values under 10 are multiplied by 10, so a low of
            // 7.4 becomes 70 before the downward search. A low below 1 becomes 0, the loop then
            // runs zero times, and Bottom is not written for that index.
            var value = (long)_lSeries[index];
            if (value < 10)
                value *= 10;

            for (var i = value; i > 1; i--)
            {
                if (this.All.IsPrimeNumer(i))
                {
                    Bottom[index] = i;
                    break;
                }
            }


            value = (long)_hSeries[index];
            if (value < 10)
                value *= 10;


            // The search stops before value * 2. With a value of 0 the condition fails
            // immediately, so Top is not written for that index.
            for (var i = value; i != value * 2; i++)
            {
                if (this.All.IsPrimeNumer(i))
                {
                    Top[index] = i;
                    break;
                }
            }
        }
    }
}
