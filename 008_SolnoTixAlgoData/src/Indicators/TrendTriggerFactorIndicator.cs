/*
 * Computes a trend trigger value from high and low prices over Periods bars. Each bar stores the
 * lowest low and highest high of its window so that values from Periods bars earlier can be read
 * back. It forms a buy power from the current highest high against the older lowest low, and a
 * sell power from the older highest high against the current lowest low. The result is their
 * difference scaled by their sum.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator(
		"Trend Trigger Factor (TTF)",
		"{4d8a2fa9-4fc8-4d55-b0cb-7d9109a2531f}",
		Description = @"
Trend Trigger Factor (TTF)

Overview

M.H. Pee's article Trend Trigger Factor in the December 2004 issue of Technical Analysis of Stocks and Commodities magazine (TASC) presents the Trend Trigger Factor (TTF) indicator.

The TTF is a method of detecting up-trends and down-trends using buy power and sell power calculations derived over the previous n-periods.

Interpretation

Typical uses include creating an always-in-the-market system whereby Sell trades are generated when the TTF crosses down through the 100 level and Buy signals are generated when the TTF crosses up through the -100 level.
",
		
		
		Format = "Trend Trigger Factor (%periods%) = %ttf%",
		IsOverlay = false)]
	[LevelLine(100, Color = OutputColor.Red, Style = LineStyle.Dot)]
	[LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
	[LevelLine(-100, Color=OutputColor.Red, Style = LineStyle.Dot)]
	public class TrendTriggerFactorIndicator : Indicator
    {
        private IDataSeries _h;
        private IDataSeries _l;

        [Parameter(
            "Periods",
			DefaultValue=15)]
		public int Periods { get; set; }
        [Output("(ttf) ", Color= OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
		public IIndicatorDataSeries Ttf { get; set; }
        /// <summary>
        /// Llv and Hhv exist so All.Ref can look Periods bars back at earlier windows, and they
        /// must be filled on every bar.
        /// </summary>
        public IIndicatorDataSeries Llv {get;set;}
		public IIndicatorDataSeries Hhv { get; set; }

		protected override void OnInitialize()
		{
			this._h = this.CreateSeries(DataSeriesType.High);
			this._l = this.CreateSeries(DataSeriesType.Low);
			this.CreateSeries(DataSeriesType.Open);
		}

		protected override void OnCalculate(int index)
		{
			this.Llv[index] = All.LLV(this._l, index, this.Periods);
			// Llv[index] is written first, but the Ref here reads the entry Periods bars earlier,
			// not the one just written.
			var a = All.HHV(this._h, index, this.Periods) - All.Ref(this.Llv, index, -this.Periods);
			this.Hhv[index] = All.HHV(this._h, index, this.Periods);
			var b = All.Ref(this.Hhv, index, -Periods) - All.LLV(this._l, index, Periods);
			// This equals 200*(a-b)/(a+b). Buy power 6 and sell power 2 give 100*(2*4/8) = 100,
			// and equal powers give 0.
			this.Ttf[index] = 100.0*(((2.0*(a-b))/(a+b)));
		}

	}
}
