/*
 * Draws a price channel on the chart from the high and low series, each shifted by the -1 offset
 * passed to Ref. The upper line is the highest of those highs and the lower line the lowest of
 * those lows over Period bars, and the middle line is their midpoint. OnInitialize builds the high
 * and low series once. OnCalculate fills all three outputs for one bar index, with DM derived from
 * the DU and DL values it has just written.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Donchian Channel", "{752D6E5F-47E1-4BE4-98FB-71C66409EE06}", Format = "Donchian Channel (%Period%)\nDU = %DU%, DM = %DM%, DL = %DL%",
        IsOverlay = true,
        Description = @"
Donchian Channel

Overview

The Donchian Channel is a very simple trend-following indicator developed by Richard Donchian. It plots the highest high and lowest low over the last period time intervals.

When the market is trending, signals can be derived from this indicator based on the following basic rules:

1. When price closes above the Donchian Channel, buy long and cover short positions.

2. When price closes below the Donchian Channel, sell short and liquidate long positions.
")]
    public class DonchianChannelIndicator : Indicator
    {
        /// <summary>
        /// High series read on every bar for the upper line; created in OnInitialize.
        /// </summary>
        IDataSeries _h;
        IDataSeries _l;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("Donchian-Upper", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DU { get; set; }

        [Output("Donchian-Lower", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DL { get; set; }

        [Output("Donchian-Middle", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Teal)]
        public IIndicatorDataSeries DM { get; set; }

        protected override void OnInitialize()
        {
            _h = this.CreateSeries(DataSeriesType.High);
            _l = this.CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The -1 offset passed to Ref shifts the series by one bar before the Period-bar
            // highest/lowest scan; the lower line below uses the same offset.
            this.DU[index] = All.HHV(AnalysisTools.Ref(_h, -1), index, this.Period);
            this.DL[index] = All.LLV(AnalysisTools.Ref(_l, -1), index, this.Period);
            // Must follow the two lines above, since it reads DU and DL at this index. An upper of
            // 120 and a lower of 100 give a middle of 110.
            this.DM[index] = (this.DU[index] + this.DL[index]) / 2;
        }
    }
}
