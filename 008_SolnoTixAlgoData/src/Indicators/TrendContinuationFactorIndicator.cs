/*
 * Computes two trend-strength lines from one-bar percentage changes of the chosen price. Each bar
 * splits the change into an up part and a down part. It keeps streak totals that reset whenever a
 * bar does not move in that direction, and sums both over Period bars. PlusTCF subtracts the
 * summed down streaks from the summed up changes, and MinusTCF mirrors that.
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
		"Trend Continuation Factor",
		"{5BEDCAEB-F927-430C-B843-D83DB9218070}",
		Description = @"
Trend Continuation Factor

Overview

The Trend Continuation Factor (TCF) was introduced by M. H. Pee. in the article ""Trend Continuation Factor"".

It was designed to help identify the market trend and direction. Positive values of either the PlusTCF or MinusTCF lines indicate a strong prevailing trend. Positive values of PlusTCF indicate a strong Uptrend, while positive values of MinusTCF indicate a strong Downtrend. 

Both PlusTCF and MinusTCF cannot be positive at the same time since an uptrend and a downtrend cannot occur simultaneously.  However, PlusTCF and MinusTCF can both be negative; this signifies market consolidation (the absence of a prevailing trend).

Interpretation

Typical trading strategies include entering Buy positions when PlusTCF is positive and entering Sell positions when MinusTCF is positive.

An alternative trading strategy may include entering trades based on the crossings of PlusTCF and MinusTCF.

",
		Format = "Trend Continuation Factor (%Price%,%Period%)\nPlusTCF = %PlusTCF%, MinusTCF = %MinusTCF%",
		IsOverlay = false)]
	public class TrendContinuationFactorIndicator : Indicator
    {                               
        private IDataSeries _barSeries;

        [Parameter(
            "Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }
        [Parameter(
            "Periods",
			DefaultValue = 35, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        [Output("PlusTCF", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF { get; set; }
        [Output("MinusTCF", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries MinusTCF { get; set; }
		/// <summary>
		/// Pc and Nc hold the size of the up or down change on each bar and zero otherwise. They
		/// are stored as series because All.Sum reads them over the window.
		/// </summary>
		public IIndicatorDataSeries Pc { get; set; }
		public IIndicatorDataSeries Nc { get; set; }
        public IIndicatorDataSeries Pcf { get; set; }
        public IIndicatorDataSeries Ncf { get; set; }


		protected override void OnInitialize()
		{
			this._barSeries= this.CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
		{
			var roc = All.Roc(index,this._barSeries,1,RocMode.Percent);
			this.Pc[index] = roc.Greater(0).ToBool() ? roc:0.0;
			this.Nc[index] = roc.Less(0).ToBool() ? All.Neg(roc) : 0.0;
			// These are streak totals. A bar with no up move resets Pcf to 0; otherwise the change
			// is added to the value stored at index + 1. Changes of +1, +2 and -0.5 give Pcf 1, 3,
			// 0 and Ncf 0, 0, 0.5.
			this.Pcf[index] = this.Pc[index].Equal(0).ToBool() ? 0 : this.Pcf[index + 1] + this.Pc[index];
			this.Ncf[index] = this.Nc[index].Equal(0).ToBool() ? 0 : this.Ncf[index + 1] + this.Nc[index];
			// Both sums cover a window of Period bars. With Period 3 over the example above,
			// PlusTCF is 3 - 0.5 = 2.5 and MinusTCF is 0.5 - 4 = -3.5.
			this.PlusTCF[index]  = All.Sum(this.Pc, index, Period)- All.Sum(this.Ncf, index, Period);
			this.MinusTCF[index] = All.Sum(this.Nc, index, Period)- All.Sum(this.Pcf, index, Period);
		}
	}
}
