/*
 * Computes an adaptive moving average of one price series. Each value moves from the previous
 * value toward the current price by a step that shrinks when the price sits above the previous
 * value and grows when the price falls below it.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("McGinley Dynamic", "{7cbf5413-5fc4-475d-a2f3-07c75962d9c2}", Description =
@"
McGinley Dynamic

Overview

Developed by John McGinley in 1990 and published in the Market Technicians Association’s Journal Of Technical Analysis 1997, the McGinley Dynamic attempts to overcome the problems of more traditional simple and exponential moving averages by automatically adjusting itself relative to speed of the market. This allows the McGinley Dynamic to follow prices move closely in fast and slow moving markets while better avoiding price separation and whipsaws. The McGinley Dynamic is calculated by the formula:

Dynamic = D1 + (Price - D1) / (N * (Price/D1)^4)

Where:
D1 = previous value of Dynamic
N = smoothing factor (periods)

Interpretation

McGinley believes that moving averages (and his Dynamic) should be used as smoothing mechanisms rather than as trading systems or signal generators. However, the McGinley Dynamic can also be used in place of traditional moving averages. Please refer to the Moving Average indicator for additional details.
", Format = "McGinley Dynamic (%Price%,%Periods%) = %McGDynamic%", IsOverlay = true)]
    public class McGinleyDynamicIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 12)]
        public int Periods { get; set; }

        [Output("(Dynamic)", Color = OutputColor.DarkBlue, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries McGDynamic { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Previous dynamic value from All.Prev, with the current price passed as the third
            // argument.
            double prev = All.Prev(McGDynamic, index, _price[index]);
            // Worked example with Periods 12: prev 98 and price 100 give (100/98)^4 ≈ 1.084, a
            // divisor of about 13.0, a step of about 0.154 and a new value of about 98.15. When
            // prev equals price, the step is zero.
            McGDynamic[index] = prev + (_price[index] - prev) / (Periods * Math.Pow(_price[index] / prev, 4));
        }
    }
}
