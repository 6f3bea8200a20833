using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Kaufman’s Efficiency Ratio
    /// Overview
    /// Developed by Perry Kaufman and described in his book entitled “New Trading Systems and Methods”, the Efficiency Ratio is a measure of relative market speed to volatility. It is often used as a filter to help avoid “choppy” or flat markets and help identify smoother market trends.
    /// The Efficiency Ratio is calculated by dividing the net change in price movement over n-periods by the sum of all bar-to-bar price changes (taken as absolute values) over those same n-periods.
    /// Interpretation
    /// The smoother the market is trending the greater the Efficiency Ratio. Efficiency Ratio readings around zero indicate a lot of inefficiency and “choppiness” in the market movements.
    /// For example, the Efficiency Ratio will read +100 for an instrument that is up-trending with perfect efficiency and -100 for an instrument that is down-trending with perfect efficiency. Obviously, it is virtually impossible for an instrument to have a perfect efficiency ratio since any adverse movement against the prevailing trend direction during the time period being evaluated would decrease the efficiency ratio.
    /// Efficiency Ratio values above +30 generally indicate a smoother uptrend while values below -30 generally indicate a smoother downtrend. However, it’s important that you experiment with these values to determine the most appropriate levels for the instrument(s) being evaluated and the trading methodology being used.
    /// </summary>
    [Indicator("Kaufman's Efficiency Ratio", "{AABE4F51-E0B9-409F-9A20-BA27D1806A5C}",
        Format = "Kaufman's Efficiency Ratio (%PriceType%,%Period%) = %KER%",
        IsOverlay = false,
        Description = "\r\nKaufman’s Efficiency Ratio\r\n\r\nOverview\r\n\r\nDeveloped by Perry Kaufman and described in his book entitled “New Trading Systems and Methods”, the Efficiency Ratio is a measure of relative market speed to volatility. It is often used as a filter to help avoid “choppy” or flat markets and help identify smoother market trends.\r\n\r\nThe Efficiency Ratio is calculated by dividing the net change in price movement over n-periods by the sum of all bar-to-bar price changes (taken as absolute values) over those same n-periods.\r\n\r\nInterpretation\r\n\r\nThe smoother the market is trending the greater the Efficiency Ratio. Efficiency Ratio readings around zero indicate a lot of inefficiency and “choppiness” in the market movements.\r\n\r\nFor example, the Efficiency Ratio will read +100 for an instrument that is up-trending with perfect efficiency and -100 for an instrument that is down-trending with perfect efficiency. Obviously, it is virtually impossible for an instrument to have a perfect efficiency ratio since any adverse movement against the prevailing trend direction during the time period being evaluated would decrease the efficiency ratio.\r\n\r\nEfficiency Ratio values above +30 generally indicate a smoother uptrend while values below -30 generally indicate a smoother downtrend. However, it’s important that you experiment with these values to determine the most appropriate levels for the instrument(s) being evaluated and the trading methodology being used.\r\n")]
    [LevelLine(-30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class KaufmansEfficiencyRatioIndicator : Indicator
    {
        #region Input Parameters

        // Sets how many bars back the net change reaches and how many bar-to-bar moves are summed;
        // the platform keeps it between 1 and 9999.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        #endregion

        #region Outputs

        // Percent scale: +100 is a perfectly efficient rise, -100 a perfectly efficient fall,
        // which is why level lines sit at -30, 0 and +30.
        [Output("(KER)", Color = OutputColor.Olive, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries KER { get; set; }

        // Not marked as an output, so it is never plotted; it only holds each bar's absolute
        // one-bar move so the sum can read it back.
        public IIndicatorDataSeries PrevDiff { get; set; }

        #endregion

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            // The price series is built once from the chosen price type, so a change to PriceType
            // takes effect only after initialization runs again.
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Index grows into the past: index + Period is the bar Period bars older, so dir is
            // the signed net change across the window.
            var dir = _price[index] - _price[index + Period];
            // This must be written before the sum below, because the sum's window starts at the
            // current index and reads this bar's value.
            PrevDiff[index] = Math.Abs(_price[index] - _price[index + 1]);
            // Example with Period 3 and prices 10, 11, 10.5, 12 (oldest first): dir = 2 and sum =
            // 1 + 0.5 + 1.5 = 3, so KER = 66.7. A flat window gives sum 0 and no finite result.
            var sum = ((IMathUtility)All).Sum(PrevDiff, index, Period, true);
            KER[index] = (dir / sum) * 100.0;
        }
    }
}
