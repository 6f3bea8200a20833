using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Keltner Channels
    /// Overview
    /// Originally developed by Chester W. Keltner and first introduced in his 1960 book "How to Make Money in Commodities", Keltner Channels help identify market trends using a rather simple volatility channel. 
    /// Construction
    /// Keltner Channels consist of a middle moving average and two channel lines. The middle line of the Keltner Channels indicator is an n-period simple moving average of typical price. The channel lines are created by adding (for the upper channel line) and subtracting (for the lower channel line) an n-period simple moving average of the High/Low range.
    /// Interpretation
    /// Keltner’s trading strategy regards price breaking above the upper channel line as a strong bullish (buy) signal. Conversely, price breaking below the lower channel line is considered a strong bearish (sell) signal. 
    /// It’s also mentioned that sometimes other confirming indicators such as the RSI or MACD should be used along with Keltner’s own “Minor Trend Rule”. 
    /// The “Minor Trend Rule” is a method for using the daily trend as a trading guide. Comparing today’s prices with yesterday’s prices, Keltner defines a downtrend by an absence of new highs and an uptrend by the failure of price to make new lows. Essentially, the “Minor Trend Rule” is a simple breakout method that buys on new highs (today’s high > yesterday’s high) and sells on new lows (today’s low is < yesterday’s low). 
    /// </summary>
    [Indicator("Keltner Channels", "{6168517F-9A17-440B-A201-F9D8E3FB923C}",
        Format = "Keltner Channels (%Period%)\r\nSMA = %MidKB%, UC = %UpperKB%, LC = %LowerKB%",
        IsOverlay = true,
        Description = "\r\nKeltner Channels\r\n\r\nOverview\r\n\r\nOriginally developed by Chester W. Keltner and first introduced in his 1960 book \"How to Make Money in Commodities\", Keltner Channels help identify market trends using a rather simple volatility channel.\r\n\r\nConstruction\r\n\r\nKeltner Channels consist of a middle moving average and two channel lines. The middle line of the Keltner Channels indicator is an n-period simple moving average of typical price. The channel lines are created by adding (for the upper channel line) and subtracting (for the lower channel line) an n-period simple moving average of the High/Low range.\r\n\r\nInterpretation\r\n\r\nKeltner’s trading strategy regards price breaking above the upper channel line as a strong bullish (buy) signal. Conversely, price breaking below the lower channel line is considered a strong bearish (sell) signal. \r\n\r\nIt’s also mentioned that sometimes other confirming indicators such as the RSI or MACD should be used along with Keltner’s own “Minor Trend Rule”. \r\n\r\nThe “Minor Trend Rule” is a method for using the daily trend as a trading guide. Comparing today’s prices with yesterday’s prices, Keltner defines a downtrend by an absence of new highs and an uptrend by the failure of price to make new lows. Essentially, the “Minor Trend Rule” is a simple breakout method that buys on new highs (today’s high > yesterday’s high) and sells on new lows (today’s low is < yesterday’s low). \r\n")]
    public class KeltnerChannelsIndicator : Indicator
    {
        #region Input Parameters

        // One length serves both the typical-price average and the high-low range average.
        [Parameter("SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("(Middle SMA)", Color = OutputColor.DarkBlue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries MidKB { get; set; }

        [Output("(Upper Channel)", Color = OutputColor.Violet, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries UpperKB { get; set; }

        [Output("(Lower Channel)", Color = OutputColor.Violet, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries LowerKB { get; set; }

        // Not marked as an output; it keeps each bar's high-low range so it can be averaged.
        public IIndicatorDataSeries Diff { get; set; }

        #endregion

        private IDataSeries _typical;
        private IDataSeries _h;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            // The middle line uses the platform's typical price series, while the channel width
            // comes only from highs and lows.
            _typical = CreateSeries(DataSeriesType.TypicalPrice);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            MidKB[index] = All.Mov(index, _typical, Period, MovingAverageType.Simple);

            // Unlike the ATR bands, the range ignores the previous close, so gaps between bars do
            // not widen the channel.
            Diff[index] = _h[index] - _l[index];
            // Diff[index] is written just above, so the current bar's range is part of this
            // average.
            var icr = All.Mov(index, Diff, Period, MovingAverageType.Simple);

            // Example with Period 2, typical prices 10 and 12, and ranges 1 and 3: the middle line
            // is 11, icr is 2, the upper channel is 13 and the lower is 9.
            UpperKB[index] = MidKB[index] + icr;
            LowerKB[index] = MidKB[index] - icr;
        }
    }
}
