/*
 * Builds a moving-average cross system from two independently configured DEMA indicators.
 * OnInitialize creates the fast and slow instances from their own price, period and MA-type
 * inputs. OnCalculate compares the two lines at each bar to set long and short cross signals and
 * two trend flags. The signal properties are overridden only to attach chart and alert attributes.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Double Exponential Moving Average (DEMA) Cross System", "{B015F333-7DA2-4EFC-9681-56EB5B22FD29}",
		Format="Double Exponential Moving Average (DEMA) Cross System\r\nFast DEMA (%FastPriceType%,%FastPeriod%,%FastMAType%) = %FastDema%, Slow DEMA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%) = %SlowDema%", 
		IsOverlay=true, Description=@"
Overview

This trading system uses fast and slow Double Exponential Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast DEMA crosses above Slow DEMA

Long Exit = Fast DEMA crosses below Slow DEMA

Short Entry = Fast DEMA crosses below Slow DEMA

Short Exit = Fast DEMA crosses above Slow DEMA

")]
	public class DoubleExponentialMovingAverageCrossSystem : ExtendedTradingSystem
	{
		#region Indicator Variables

		/// <summary>
		/// Two instances of the same indicator type; "fast" and "slow" differ only in the inputs
		/// each one receives.
		/// </summary>
		private DoubleExponentialMovingAverageIndicator _fastIndicator;
		private DoubleExponentialMovingAverageIndicator _slowIndicator;

		#endregion Indicator Variables

		#region Inputs

		[Parameter("Fast DEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType FastPriceType { get; set; }

		[Parameter("Fast DEMA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
		public int FastPeriod { get; set; }

		[Parameter("Fast DEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType FastMAType { get; set; }

		[Parameter("Slow DEMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType SlowPriceType { get; set; }

		/// <summary>
		/// Nothing checks that SlowPeriod is larger than FastPeriod. With a fast period of 20 and a
		/// slow period of 13, the two roles simply swap.
		/// </summary>
		[Parameter("Slow DEMA Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
		public int SlowPeriod { get; set; }

		[Parameter("Slow DEMA MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType SlowMAType { get; set; }

		#endregion Inputs

		#region Outputs

		[Output("Fast Dema", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.LightBlue)]
		public IIndicatorDataSeries FastDema { get { return _fastIndicator.Dema; } }

		[Output("Slow DEMA", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Orange)]
		public IIndicatorDataSeries SlowDema { get { return _slowIndicator.Dema; } }

		[Trend(Symbol.ArrowUp, OutputColor.LightBlue)]
		[Trigger("DEMA Long Trend")]
		public ITriggerDataSeries DemaLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Orange)]
		[Trigger("DEMA Short Trend")]
		public ITriggerDataSeries DemaShortTrend { get; set; }

		[Alert("Long signal detected!", "others")]
		[Trigger("Long Signal")]
		[Graphics(Symbol.ArrowUp, OutputColor.LightBlue, SymbolLocation.Below)]
		public override ITriggerDataSeries LongSignal { get { return base.LongSignal; } set { base.LongSignal = value; } }
		
		[Trigger("Short Signal")]
		[Graphics(Symbol.ArrowDown, OutputColor.Orange, SymbolLocation.Above)]
		[Alert("Short signal detected!", "others")]
		public override ITriggerDataSeries ShortSignal { get { return base.ShortSignal; } set { base.ShortSignal = value; } }
		
		#endregion Outputs

		protected override void OnInitialize()
		{
            base.OnInitialize();
			// Each lambda copies its own group of inputs, so changing a fast setting never affects
			// the slow line.
			_fastIndicator = CreateIndicator<DoubleExponentialMovingAverageIndicator>(i =>
			{
				i.MAType = FastMAType;
				i.Period = FastPeriod;
				i.PriceType = FastPriceType;
			});

			_slowIndicator = CreateIndicator<DoubleExponentialMovingAverageIndicator>(i =>
			{
				i.MAType = SlowMAType;
				i.Period = SlowPeriod;
				i.PriceType = SlowPriceType;
			});
		}

		
		protected override void OnCalculate(int index)
		{
			// The fast line goes first for the long signal; the next line swaps the pair for the
			// short signal.
			LongSignal[index] = All.Cross(FastDema, SlowDema, index);

			ShortSignal[index] = All.Cross(SlowDema, FastDema, index);

			// Strict comparisons: with the defaults of 5 and 13, a bar where both DEMAs are equal
			// sets neither trend flag.
			DemaLongTrend[index] = (FastDema[index] > SlowDema[index]);
			DemaShortTrend[index] = (FastDema[index] < SlowDema[index]);

			// Called after both signals and trend flags for this index are written.
			SetBuySellTriggers(index);
		}
	}
}
