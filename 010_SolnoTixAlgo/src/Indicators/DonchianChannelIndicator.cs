/*
 * Plots an upper, lower and middle band from the highs and lows of the chart over Period bars.
 * OnInitialize builds the high and low series. OnCalculate passes each series through
 * AnalysisTools.Ref with an offset of -1, takes HHV of the offset highs and LLV of the offset lows
 * over Period bars, and places the middle band halfway between them.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Donchian Channel",
        "{752D6E5F-47E1-4BE4-98FB-71C66409EE06}",
        Format = "Donchian Channel (%Period%)" + "\r\n" + "DU = %DU%, DM = %DM%, DL = %DL%", IsOverlay = true,
        Description =
            "\r\n" +
            "Donchian Channel\r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "The Donchian Channel is a very simple trend-following indicator developed by Richard Donchian. It plots the highest" +
            " high and lowest low over the last period time intervals.\r\n" +
            "\r\n" +
            "When the market is trending, signals can be derived from this indicator based on the following basic rules:\r\n" +
            "\r\n" +
            "1. When price closes above the Donchian Channel, buy long and cover short positions.\r\n" +
            "\r\n" +
            "2. When price closes below the Donchian Channel, sell short and liquidate long positions.\r\n")]
    public class DonchianChannelIndicator : Indicator
    {
        /// <summary>
        /// Raw high and low series. OnCalculate reads them only through the offset view returned by
        /// AnalysisTools.Ref.
        /// </summary>
        private IDataSeries _h, _l;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("Donchian-Upper", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DU { get; set; }

        [Output("Donchian-Lower", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DL { get; set; }

        [Output("Donchian-Middle", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries DM { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // DU and DL are written before DM because the midpoint reads them back from their
            // series at this index.
            DU[index] = All.HHV(AnalysisTools.Ref(_h, -1), index, Period);
            DL[index] = All.LLV(AnalysisTools.Ref(_l, -1), index, Period);
            // Example: DU 110 and DL 90 give DM (110 + 90) / 2 = 100.
            DM[index] = (DU[index] + DL[index]) / 2;
        }
    }
}
