/*
 * Computes TRIX, the one-bar rate of change of a price smoothed three times by exponential moving
 * averages of Maper bars, plus a signal line. Each bar fills Ma1 from price, Ma2 from Ma1 and Ma3
 * from Ma2, in that order, since each All.Mov reads the series filled just before it. It then
 * derives Trix from Ma3 and smooths Trix into TrixSignal.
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
		"Triple Exponential Average (TRIX)",
		"{eb7c0df8-e628-4469-8d4f-6f6686bd209b}",
		Description = @"
Triple Exponential Average (TRIX)

Overview

Developed by Jack Hutson, the TRIX indicator is a triple-smoothed oscillator designed to eliminate cycles shorter than the selected indicator period. TRIX oscillates above and below a zero line like many other oscillators. However, it can also be used as a momentum indicator. When being used as a momentum indicator, positive values suggest that momentum may be increasing while negative values suggest that momentum may be decreasing.

Interpretation

Trades can be initiated when the TRIX indicator crosses the zero line. A signal line can also be used to generate trade signals. Divergence between the TRIX and price can also be an effective method of generating trades.
",
		
		Format = "TRIX (%mapr%,%maper%) = %TRIX%\nTRIX Signal (%TRIXper%) = %TRIXSignal% ",
		IsOverlay = false)]
	[LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
	public class TripleExponentialAverageIndicator : Indicator
    {
        private IDataSeries _mapr;

        [Parameter(
            "Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
		public DataSeriesType Mapr { get; set; }
        [Parameter(
            "Periods",
			DefaultValue=15)]
		public int Maper { get; set; }
        [Parameter(
            "Singal Line Periods",
			DefaultValue=9)]
		public int TrixPer { get; set; }
        [Output("(TRIX)", Color= OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries Trix { get; set; }
        [Output("(TRIX Signal Line)", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        
        public IIndicatorDataSeries TrixSignal { get; set; }
        /// <summary>
        /// These are intermediate smoothing stages, kept as series because the next stage averages
        /// over their past values.
        /// </summary>
        public IIndicatorDataSeries Ma1 {get;set;}
		public IIndicatorDataSeries Ma2 { get; set; }
		public IIndicatorDataSeries Ma3 { get; set; }

		protected override void OnInitialize()
		{
			this._mapr = this.CreateSeries(Mapr);
		}

		protected override void OnCalculate(int index)
		{
			this.Ma1[index] = All.Mov(index, this._mapr, Maper, MovingAverageType.Exponential);
			this.Ma2[index] = All.Mov(index,this.Ma1, Maper, MovingAverageType.Exponential);
			this.Ma3[index] = All.Mov(index, this.Ma2, Maper, MovingAverageType.Exponential);
			// This is a fractional change, not a percentage: Ma3 moving from 100 to 101 gives
			// (101-100)/100 = 0.01.
			this.Trix[index] = MathUtility.Div(this.Ma3[index] - All.Ref(this.Ma3,index,-1), All.Ref(this.Ma3, index, -1));
			// Trix must be written for this bar before the signal EMA over TrixPer bars reads it.
			this.TrixSignal[index] = All.Mov(index, this.Trix, TrixPer, MovingAverageType.Exponential);
		}

	}
}
