/*
 * Computes a momentum index in the style of RSI whose smoothing length changes with volatility,
 * bar by bar. OnInitialize builds the price series once. Each OnCalculate call stores a standard
 * deviation in Stdev and divides it by a moving average of Stdev to get a volatility ratio. It
 * turns DmiPeriods over that ratio into a clamped period kept in Td, then either plots that period
 * or hands it to ComputeDMIndex. ComputeDMIndex splits the bar's price change into up and down
 * parts in Tmp1 and Tmp2, smooths each with Wilders into Wilder1 and Wilder2, and turns their
 * ratio into the plotted value, drawn against level lines at 30, 50 and 70.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute("Chande's Dynamic Momentum Index", "{91D41347-65E5-4C0A-93E7-0FF62A6C8E70}", Format = "Chande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%StdevMaType%,%DmiPeriods%,%DmiLowerLimit%/%DmiUpperLimit%)\n%Mode% = %IndicatorPlot%", IsOverlay = false, Description = "\nChande's Dynamic Momentum Index\n\nOverview\n\nThe Dynamic Momentum Index (DMI) was developed by Tushar Chande and Stanley Kroll.  The indicator is described in detail in their book \"The New Technical Trader\"\n\nInterpretation\n\nChande's DMI is very similar to Welles Wilder’s Relative Strength Index (RSI), however, there is one very important difference. Unlike the RSI which uses a fixed number of periods, the Dynamic Momentum Index uses a variable amount of periods as market volatility changes. The number of periods the DMI uses decreases as market volatility increases thereby allowing the indicator to be more responsive to price changes.\n\nThe Dynamic Momentum Index can be interpreted in much the same way was as the more traditional RSI as an overbought and oversold indicator. Readings above 70 are considered to be overbought while readings under 30 are considered to be oversold.\n\nImplementation\n\nEvery input required to calculate this indicator has been parameterized to allow the user full customization of this indicator. This includes the price, standard deviation periods, MA of standard deviation periods, MA of standard deviation type, the DMI periods as well as the upper and lower bounds for the DMI periods that determine the range the dynamic periods can fluctuate between.\n\nThe DMI indicator has 2 indicator plots available. The default display is the Dynamic Momentum Index indicator itself. The secondary display plot is the dynamic periods. This allows the user to see what periods length is being used for any given bar loaded in the chart.\n\t\n")]
	[LevelLineAttribute(30, Style = LineStyle.Solid, Color = OutputColor.Red)]
	[LevelLineAttribute(50, Style = LineStyle.Solid, Color = OutputColor.Gray)]
	[LevelLineAttribute(70, Style = LineStyle.Solid, Color = OutputColor.Red)]
	public class ChandesDynamicMomentumIndexIndicator : Indicator
	{
		// Price series chosen by PriceType; it is built in OnInitialize and read at index and
		// index + 1 for the bar-to-bar change.
		private IDataSeries _price;
		[ParameterAttribute("Standard Deviation Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
		
		public int StdevPeriods
		{
			get;
			set;
		}
		
		[ParameterAttribute("MA of Standard Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
		public int StdeVmaper
		{
			get;
			set;
		}
		
		[ParameterAttribute("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close, IsReadOnly = true)]
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		[ParameterAttribute("MA of Standard Deviation Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType StdevMaType
		{
			get;
			set;
		}
		
		[ParameterAttribute("Dynamic Momentum Index Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
		public int DmiPeriods
		{
			get;
			set;
		}
		
		[ParameterAttribute("Dynamic Periods Lower Bounds", ParameterType.Integer, DefaultValue = 3)]
		public int DmiLowerLimit
		{
			get;
			set;
		}
		
		[ParameterAttribute("Dynamic Periods Upper Bounds", ParameterType.Integer, DefaultValue = 30)]
		public int DmiUpperLimit
		{
			get;
			set;
		}
		
		[ParameterAttribute("Display DMI or Periods Length", ParameterType.Enumeration, DefaultValue = ChandesDynamicMomentumIndexIndicatorMode.DynamicMomentumIndex, IsReadOnly = true)]
		public ChandesDynamicMomentumIndexIndicatorMode Mode
		{
			get;
			set;
		}
		
		[OutputAttribute("DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
		public IIndicatorDataSeries IndicatorPlot
		{
			get;
			set;
		}
		
		// Holds each bar's standard deviation so a moving average of it can be taken in
		// OnCalculate; it is filled on every bar so that average has history to read.
		public IIndicatorDataSeries Stdev
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Tmp1
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Tmp2
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Wilder1
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Wilder2
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Td
		{
			get;
			set;
		}
		
		
		protected override void OnInitialize()
		{
			_price = CreateSeries(PriceType);
		}
		
		protected override void OnCalculate(int index)
		{
			// The deviation itself always uses a simple average; StdevMaType applies only to the
			// average of Stdev on the next line.
			Stdev[index] = Indicators.StdDev(index, _price, StdevPeriods, MovingAverageType.Simple);
			// A ratio above 1 means volatility now exceeds its recent average, which makes the
			// period below shorter than DmiPeriods.
			double volatilityRatio = MathUtility.Div(Stdev[index], Indicators.Mov(index, Stdev, StdeVmaper, StdevMaType));
			// Example: DmiPeriods 14 with a ratio of 2 gives 7, a ratio of 0.5 gives 28, and a
			// ratio of 0.4 gives 35.
			double dynamicPeriod = MathUtility.Int(MathUtility.Div(DmiPeriods, volatilityRatio));
			// Clamped into the range from DmiLowerLimit to DmiUpperLimit; with the defaults 3 and
			// 30, 35 becomes 30. Min runs first, so a lower limit set above the upper limit wins.
			// A NaN period stays NaN through Math.Min and Math.Max.
			dynamicPeriod = Math.Max(Math.Min(dynamicPeriod, DmiUpperLimit), DmiLowerLimit);
			// Td keeps the period for every bar, whichever series Mode plots.
			Td[index] = dynamicPeriod;
			if (Mode == ChandesDynamicMomentumIndexIndicatorMode.DynamicPeriodsLength)
			{
				IndicatorPlot[index] = dynamicPeriod;
				return;
			}

			IndicatorPlot[index] = this.ComputeDMIndex(index, dynamicPeriod);
		}
		
		// Returns 100 - 100 / (1 + RS), where RS is the Wilder-smoothed up moves divided by the
		// Wilder-smoothed down moves over the period td. For example, smoothed values of 3 and 1
		// give RS 3 and 100 - 25 = 75.
		private double ComputeDMIndex(int index, double td)
		{
			// Compares this bar with the bar at index + 1.
			double priceChange = this._price[index] - this._price[index + 1];
			// Tmp1 takes only rises and Tmp2 only the size of falls, so on any bar at most one is
			// nonzero, and a flat bar puts 0 in both.
			this.Tmp1[index] = (LogicalExtension.ToBool(LogicalExtension.Greater(priceChange, 0.0)) ? priceChange : 0.0);
			this.Tmp2[index] = (LogicalExtension.ToBool(LogicalExtension.Less(priceChange, 0.0)) ? Math.Abs(priceChange) : 0.0);
			// Tmp1 and Tmp2 are written before this check so the up and down series have values on
			// every bar. Wilders then has that history to read once a period becomes available.
			if (double.IsNaN(td))
			{
				return double.NaN;
			}
			// Cast to int for Wilders; td has already been clamped to the limits.
			int period = (int)td;
			this.Indicators.Wilders(index, this.Tmp1, this.Wilder1, period);
			this.Indicators.Wilders(index, this.Tmp2, this.Wilder2, period);
			// Both Wilders calls come first so Wilder1[index] and Wilder2[index] hold this bar's
			// smoothed values when they are read here.
			double relativeStrength = MathUtility.Div(this.Wilder1[index], this.Wilder2[index]);
			return 100.0 - MathUtility.Div(100.0, 1.0 + relativeStrength);
		}
	}
}
