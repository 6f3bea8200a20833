/*
 * Measures trend strength from buy and sell power over a Periods-bar window. Buy power is the
 * current highest high minus the lowest low as it stood Periods bars earlier. Sell power is the
 * highest high from Periods bars earlier minus the current lowest low. The output is 200 × (buy −
 * sell) / (buy + sell). Llv and Hhv are stored as series so that All.Ref can read their earlier
 * values.
 */
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Trend Trigger Factor (TTF)", "{4d8a2fa9-4fc8-4d55-b0cb-7d9109a2531f}", Format = @"Trend Trigger Factor (%periods%) = %ttf%", IsOverlay = false, Description = @"
Trend Trigger Factor (TTF)

Overview

M.H. Pee's article Trend Trigger Factor in the December 2004 issue of Technical Analysis of Stocks and Commodities magazine (TASC) presents the Trend Trigger Factor (TTF) indicator.

The TTF is a method of detecting up-trends and down-trends using buy power and sell power calculations derived over the previous n-periods.

Interpretation

Typical uses include creating an always-in-the-market system whereby Sell trades are generated when the TTF crosses down through the 100 level and Buy signals are generated when the TTF crosses up through the -100 level.
")]
    [LevelLine(100, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    [LevelLine(-100, Color = OutputColor.Red, Style = LineStyle.Dot)]
    public class TrendTriggerFactorIndicator : Indicator
    {
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 15)]
        public int Periods { get; set; }

        [Output("(ttf) ", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Ttf { get; set; }

        public IIndicatorDataSeries Llv { get; set; }
        public IIndicatorDataSeries Hhv { get; set; }

        IDataSeries _h;
        IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // This must be stored before the Ref call below reads Llv from Periods bars back.
            this.Llv[index] = All.LLV(_l, index, this.Periods);

            double buyPower = All.HHV(_h, index, this.Periods) - All.Ref(Llv, index, -this.Periods);

            // The highest high is stored after buy power is computed. Later bars read it back
            // through All.Ref for sell power.
            this.Hhv[index] = All.HHV(_h, index, this.Periods);

            double sellPower = All.Ref(Hhv, index, -this.Periods) - All.LLV(_l, index, this.Periods);

            // Example: buy power 6 and sell power 2 give 100 × 2 × 4 / 8 = 100; equal powers give
            // 0.
            this.Ttf[index] = (100 * (2.0 * (buyPower - sellPower) / (buyPower + sellPower)));
        }
    }
}
