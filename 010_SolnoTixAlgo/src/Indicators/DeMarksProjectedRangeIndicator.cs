using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// DeMark's Projected Range
    /// 
    /// Overview
    /// 
    /// The TD Projected Range indicator, developed by Tom Demark, attempts to identify benchmark expectations 
    /// for the next bar's potential high and low prices. The range projection is based on the relationship 
    /// of the open to close prices of the most recent period. 
    /// 
    /// Interpretation
    /// 
    /// If the next bar opens within the projected range, you may anticipate that prices should remain 
    /// within that range. If the next bar opens above the projected high you may anticipate that the market 
    /// will continue in an uptrend; if the bar opens below the projected low you may anticipate that the 
    /// market will continue in a downtrend.		
    /// 
    /// </summary>

    [Indicator(
        "DeMark's Projected Range",
        "{DB060FA8-7690-4AAE-BCCC-EC7191DFEA2B}",
        Format = "DeMark's Projected Range\r\nProjected High = %PH%\r\nProjected Low = %PL%",
        Description = "\r\nDeMark's Projected Range\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The TD Projected Range indicator, developed by Tom Demark, attempts to identify benchmark expectations for the next bar's potential high and low prices. The range projection is based on the relationship of the open to close prices of the most recent period. \r\n\r\n" +
            "Interpretation\r\n\r\n" +
            "If the next bar opens within the projected range, you may anticipate that prices should remain within that range. If the next bar opens above the projected high you may anticipate that the market will continue in an uptrend; if the bar opens below the projected low you may anticipate that the market will continue in a downtrend.\r\n",
 
IsOverlay = true
    )]
    public class DeMarksProjectedRangeIndicator : Indicator
    {
        #region Public properties

        [Output("Projected High", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Green)]
        public IIndicatorDataSeries PH { get; set; }

        [Output("Projected Low", Style = LineStyle.Points, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries PL { get; set; }

        #endregion

        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;
        private IDataSeries _o;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
            _o = CreateSeries(DataSeriesType.Open);
        }

        /// <summary>
        /// Each bar is projected from its own high, low, close and open. The x values are distances
        /// above the low, and the y values are distances relative to the high, which are zero or
        /// negative.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            var h = _h[index];
            var c = _c[index];
            var l = _l[index];
            var o = _o[index];

            // The three weighted sums give double weight to the low, the high or the close,
            // depending on whether the bar closed down, closed up or was unchanged.
            var xl = (h + c + 2*l)/2.0 - l;
            var xh = (2*h + l + c)/2.0 - l;
            var xe = (h + l + 2*c)/2.0 - l;

            var yl = (h + c + 2*l)/2.0 - h;
            var yh = (2*h + l + c)/2.0 - h;
            var ye = (h + l + 2*c)/2.0 - h;

            // Example for an up bar with h = 12, l = 10, c = 11: the sum 2*12 + 10 + 11 = 45,
            // halved to 22.5, gives PH = 22.5 - 10 = 12.5 and PL = 22.5 - 12 = 10.5. The final
            // fallback to o is reached only when c and o cannot be compared, for example when one
            // of them is NaN.
            PH[index] = If(c < o, xl, If(c > o, xh, If(c == o, xe, o)));
            PL[index] = If(c < o, yl, If(c > o, yh, If(c == o, ye, o)));
        }
    }
}
