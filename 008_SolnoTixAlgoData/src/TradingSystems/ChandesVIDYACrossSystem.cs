namespace SolnoTix.Algo.Data.TradingSystems
{
	using IxneDor.Algo;
	using IxneDor.Algo.Interfaces;
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Data.Indicators;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Utilities;

	/// <summary>
	/// The ChandesVIDYACrossSystem class that represents the Chande's VIDYA Cross System.
	/// This class inherits from the ExtendedTradingSystem class.
	/// </summary>
	[TradingSystem("Chande's VIDYA Cross System",
		"{F71B5612-215D-49DA-B009-D0AA89AAD4FE}",
		Format = "Chande's VIDYA Cross System\n" +
				 "Fast VIDYA (%FastPrice%,%FastPeriod%,%FastPds%) = %FastVidya%\n" +
				 "Slow VIDYA (%SlowPrice%,%SlowPeriod%,%SlowPds%) = %SlowVidya%",
		IsOverlay = true, Description = @"
Overview

This trading system uses fast and slow Chande Variable Index Dynamic Averages (a.k.a. VIDYA`s) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast VIDYA crosses above Slow VIDYA

Long Exit = Fast VIDYA crosses below Slow VIDYA

Short Entry = Fast VIDYA crosses below Slow VIDYA

Short Exit = Fast VIDYA crosses above Slow VIDYA
		
")]
	public class ChandesVIDYACrossSystem : ExtendedTradingSystem
	{
		#region Indicators

		/// <summary>
		/// Two instances of the same indicator type, differing only in the parameters set in
		/// OnInitialize.
		/// </summary>
		private ChandesVariableIndexDynamicAverageIndicator _fastIndicator;
		private ChandesVariableIndexDynamicAverageIndicator _slowIndicator;

		#endregion

		#region Parameters

		/// <summary>
		/// This parameter specifies the price data series to be used with the fast VIDYA indicator. The default value is the close price data series.
		/// </summary>
		[Parameter("Fast VIDYA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType FastPrice { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the fast VIDYA indicator to calculate Chande's Momentum Oscillator (CMO) values. The default value is 9.
		/// </summary>
		[Parameter("Fast CMO Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 3, MaxValue = 9999)]
		public int FastPeriod { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the fast VIDYA indicator to calculate VIDYA values. The default value is 8.
		/// </summary>
		[Parameter("Fast VIDYA Periods", ParameterType.Integer, DefaultValue = 8, MinValue = 1, MaxValue = 9999)]
		public int FastPds { get; set; }

		/// <summary>
		/// This parameter specifies the price data series to be used with the slow VIDYA indicator. The default value is the close price data series.
		/// </summary>
		[Parameter("Slow VIDYA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType SlowPrice { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the slow VIDYA indicator to calculate Chande's Momentum Oscillator (CMO) values. The default value is 9.
		/// </summary>
		[Parameter("Slow CMO Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 3, MaxValue = 9999)]
		public int SlowPeriod { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the slow VIDYA indicator to calculate VIDYA values. The default value is 21.
		/// </summary>
		[Parameter("Slow VIDYA Periods", ParameterType.Integer, DefaultValue = 21, MinValue = 1, MaxValue = 9999)]
		public int SlowPds { get; set; }

		/// <summary>
		/// This output contains the calculated fast Chande's VIDYA (Variable Index Dynamic Average) indicator values.
		/// </summary>
		[Output("Fast Chande's VIDYA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
		public IIndicatorDataSeries FastVidya
		{
			// The fast and slow outputs return the indicators' series directly, so the crossing
			// tests read the plotted values.
			get { return _fastIndicator.Vidya; }
		}

		/// <summary>
		/// This output contains the calculated slow Chande's VIDYA (Variable Index Dynamic Average) indicator values.
		/// </summary>
		[Output("Slow Chande's VIDYA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
		public IIndicatorDataSeries SlowVidya
		{
			// A crossing needs both series to hold values at the current and previous bar.
			get { return _slowIndicator.Vidya; }
		}

		/// <summary>
		/// This action is triggered when the indicator detects the current trend is upwards.
		/// </summary>
		[Trigger("Chande's VIDYA Long Trend")]
		public ITriggerDataSeries VidyaLongTrend { get; set; }

		/// <summary>
		/// This action is triggered when the indicator detects the current trend is downwards.
		/// </summary>
		[Trigger("Chande's VIDYA Short Trend")]
		public ITriggerDataSeries VidyaShortTrend { get; set; }

		#endregion

		#region Initialize Indicators

		/// <summary>
		/// Overridden OnInitialize method that initializes the indicators used by the trading system at start-up.
		/// </summary>
		protected override void OnInitialize()
		{
			// Base initialization must come first so LongSignal, ShortSignal and the trade
			// triggers exist.
			base.OnInitialize();

			_fastIndicator = CreateIndicator<ChandesVariableIndexDynamicAverageIndicator>(e =>
			{
				e.Period = FastPeriod;
				e.PriceType = FastPrice;
				// pds is the VIDYA smoothing period, separate from Period, which sizes the CMO
				// used inside VIDYA.
				e.pds = FastPds;
				// Both indicators use the same mode, so their values stay comparable when tested
				// for crossings.
				e.TsMode = true;
			});

			_slowIndicator = CreateIndicator<ChandesVariableIndexDynamicAverageIndicator>(e =>
			{
				e.Period = SlowPeriod;
				e.PriceType = SlowPrice;
				e.pds = SlowPds;
				e.TsMode = true;
			});
		}

		#endregion

		#region Trading Logic

		/// <summary>
		/// Overridden OnCalculate method sets the trading rules. This is where all your trading logic is contained.
		/// </summary>
		protected override void OnCalculate(int index)
		{
			// Entry fires only on the bar of the crossing; the trend triggers below hold true for
			// every bar the order persists.
			LongSignal[index] = All.Cross(FastVidya, SlowVidya, index);
			ShortSignal[index] = All.Cross(SlowVidya, FastVidya, index);
			// Equal values set neither trend trigger, so both can be false on a bar where the
			// averages touch.
			VidyaLongTrend[index] = FastVidya[index] > SlowVidya[index];
			VidyaShortTrend[index] = FastVidya[index] < SlowVidya[index];

			// Set the trigger values indicating the new position to be taken.
			SetBuySellTriggers(index);
		}

		#endregion
	}
}
