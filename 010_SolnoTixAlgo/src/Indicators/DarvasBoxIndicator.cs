using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Darvas Box
    /// 
    /// Overview
    /// 
    /// The Darvas Box Theory was created by Nicolas Darvas and described in his first book, 
    /// "How I Made $2,000,000 In the Stock Market" (1986, Lyle Stuart Kensington Publishing, New York).
    /// 
    /// The "Darvas Box" is a very simplistic basic element of Darvas's trading methodology. Coupling this 
    /// indicator with his strict discipline, uncanny market insights, and risk management, Darvas amassed a 
    /// fortune of over $2.2 million dollars starting with an account of only $10,000. This was in 1959 and would 
    /// be equivalent to over $20 million dollars today.
    /// 
    /// Interpretation
    /// 
    /// One method of using the Darvas Box to signal trades is based on a simple breakout strategy of 
    /// the Darvas Box lines. If price breaks the top box, trade long; if price breaks below the bottom 
    /// box, trade short.
    /// 
    /// </summary>

    [Indicator(
        "Darvas Box",
        "{A5B1844D-60C3-4BDB-9449-914160C149D8}",
        Format = "Darvas Box (%Period%)\r\nBox Top = %TopBox%\r\nBox Bottom = %BottomBox%",
        IsOverlay = true,
        Description = "Darvas Box\r\n\r\nOverview\r\n\r\nThe Darvas Box Theory was created by Nicolas Darvas and described in his first book, \"How I Made $2,000,000 In the Stock Market\" (1986, Lyle Stuart Kensington Publishing, New York).\r\n\r\nThe \"Darvas Box\" is a very simplistic basic element of Darvas's trading methodology. Coupling this indicator with his strict discipline, uncanny market insights, and risk management, Darvas amassed a fortune of over $2.2 million dollars starting with an account of only $10,000. This was in 1959 and would be equivalent to over $20 million dollars today.\r\n\r\nInterpretation\r\n\r\nOne method of using the Darvas Box to signal trades is based on a simple breakout strategy of the Darvas Box lines. If price breaks the top box, trade long; if price breaks below the bottom box, trade short.\r\n")]

    public class DarvasBoxIndicator : Indicator
    {
        #region Public properties

        /// <summary>
        /// Look-back length for the highest high that a candidate box top must match or exceed.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 100, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("(Top)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TopBox { get; set; }

        [Output("(Bottom)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries BottomBox { get; set; }

        #endregion

        private IDataSeries _h;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        /// <summary>
        /// Indexing here runs backwards in time: index + 1 is the bar before index, so index + 3 is
        /// three bars older. A new top is confirmed at bar index + 3 when its high is at least the
        /// highest high of the Period bars ending at index + 4, and the three newer bars all have
        /// lower highs.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            var top = _h[index + 3].GreaterOrEqual(All.HHV(_h, index + 4, Period))
                .AND(_h[index + 2].Less(_h[index + 3]))
                .AND(_h[index + 1].Less(_h[index + 3]))
                .AND(_h[index].Less(_h[index + 3]))
                .ToBool();

            // When no new top forms, the previous bar's top is carried forward, with NaN treated
            // as 0 so that the first bars start with no box.
            var t = top ? _h[index + 3] : All.IsNaN(TopBox[index + 1], 0);

            // On a new top, the bottom is the lowest low of the four bars from index to index + 3;
            // otherwise the previous bottom is carried forward in the same way as the top.
            var bottom = top ? All.LLV(_l, index, 4) : All.IsNaN(BottomBox[index + 1], 0);

            // A value of 0 stands for "no box yet" and is written as NaN so that nothing is drawn;
            // a real price of exactly 0 would also be hidden.
            TopBox[index] = t != 0 ? t : double.NaN;
            BottomBox[index] = bottom != 0 ? bottom : double.NaN;
        }
    } 
}
