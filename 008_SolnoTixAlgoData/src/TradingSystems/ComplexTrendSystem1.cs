using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{

	/// <summary>
	///  <see cref="ComplexTrendSystem1"/> trading system.
	/// </summary>
	/// <remarks>	
	/// <para><b>Overview</b></para>
	///<para>This trading system uses Fast and Slow Moving Averages, the Relative Strength Index (RSI), and the Moving Average Convergence Divergence (MACD) indicators to generate signals for potential
	/// trading opportunities.</para>
	///<para>The signals are generated using the following logic:</para>
	///<para>A Long Signal is generated for the first bar when all of the following conditions become true:</para>
	///<para>- Fast Moving Average is greater than Slow Moving Average</para>
	///<para>- RSI is greater than 50, and</para>
	///<para>- MACD Fast Line is greater than MACD Signal Line</para>  
	///<para>A Short Signal is generated for the first bar when all of the following conditions become true:</para>
	///<para>- Fast Moving Average is less than Slow Moving Average</para>
	///<para>- RSI is less than 50, and</para>
	///<para>- MACD Fast Line is less than MACD Signal Line</para>
	///<para>You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an "always in the market" system.</para>
	///<para>Note: This system`s Auto-Trade mode will always attempt to request orders based on the "always in the market" method of generating signals to help ensure that only one position is open at any given time even if the option to "Alert for ALL Signals" is in use.</para>
	///		
	/// </remarks>
	[TradingSystem("Complex Trend System #1 (Fast MA / Slow MA / RSI / MACD)", "{7FEE667D-7371-4CEC-91F5-CBF6C9A2BB1C}", IsOverlay = true, Description = @"
Overview

This trading system uses Fast and Slow Moving Averages, the Relative Strength Index (RSI), and the Moving Average Convergence Divergence (MACD) indicators to generate signals for potential trading opportunities.

The signals are generated using the following logic:

A Long Signal is generated for the first bar when all of the following conditions become true:
- Fast Moving Average is greater than Slow Moving Average
- RSI is greater than 50, and
- MACD Fast Line is greater than MACD Signal Line

A Short Signal is generated for the first bar when all of the following conditions become true:
- Fast Moving Average is less than Slow Moving Average
- RSI is less than 50, and
- MACD Fast Line is less than MACD Signal Line

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
		
", Format = @"Complex Trend System #1 (Fast MA / Slow MA / RSI / MACD)
Fast MA = %FastMa%, Slow MA = %SlowMa%, RSI = %RSIndex%
MACD  = %Fast%, %Signal%, %OsMa%
")]
	[ComplexTrendSystem1ValidatorAttribute()]
	public class ComplexTrendSystem1 : ExtendedTradingSystem
	{
		#region Fields
		// Indicator instances are created in OnInitialize, so the output properties are only valid
		// after initialization has run.
		private RelativeStrengthIndexIndicator _rsiIndicator;
		private MovingAverageIndicator _fastIndicator;
		private MovingAverageIndicator _slowIndicator;
		private MovingAverageConvergenceDivergenceIndicator _macdIndicator;
		private IDataSeries EntryCondLevel;
		#endregion

		#region Constructor
		public ComplexTrendSystem1 ()
		{
		}

		#endregion

		#region Parameters

		// The default here is CrossoverOnly, while DarvasBoxBreakoutSystem defaults to
		// AlwaysInTheMarket.
		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }

		// The validator requires this to be strictly less than SlowPeriod.
		[Parameter("Fast MA Period", ParameterType.Integer, MinValue = 1, DefaultValue = 5)]
		public int FastPeriod { get; set; }

		[Parameter("Fast MA Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType FastPriceType { get; set; }

		[Parameter("Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType FastMAType { get; set; }

		[Parameter("Slow MA Period", ParameterType.Integer, MinValue = 1, DefaultValue = 10)]
		public int SlowPeriod { get; set; }

		[Parameter("Slow MA Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType SlowPriceType { get; set; }

		[Parameter("Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType SlowMAType { get; set; }

		[Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType RsiPriceType { get; set; }

		[Parameter("RSI Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 14)]
		public int RsiPeriod { get; set; }

		// The validator requires this to be strictly less than MacdSlowPeriod.
		[Parameter("MACD Fast MA Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 12)]
		public int MacdFastPeriod { get; set; }

		[Parameter("MACD Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType MacdFastPriceType { get; set; }

		[Parameter("MACD Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MacdFastMaType { get; set; }

		[Parameter("MACD Slow MA Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 26)]
		public int MacdSlowPeriod { get; set; }

		[Parameter("MACD Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType MacdSlowPriceType { get; set; }

		[Parameter("MACD Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MacdSlowMaType { get; set; }

		[Parameter("MACD Signal MA Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 9)]
		public int MacdSignalPeriod { get; set; }
        
		[Parameter("MACD Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MacdSignalMaType { get; set; }
		#endregion

		#region Outputs
		[Output("Fast MA", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 2)]
		public IIndicatorDataSeries FastMa
		{
			// Returns the indicator's own series, so this property throws if it is read before
			// OnInitialize.
			get { return _fastIndicator.Result; }
		}

		[Output("Slow MA", Style = LineStyle.Solid, Color = OutputColor.Red, Thickness = 2)]
		public IIndicatorDataSeries SlowMa
		{
			get { return _slowIndicator.Result; }
		}

		[Output("Fast Line", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 1, GroupName = "FR2")]
		public IIndicatorDataSeries Fast
		{
			get { return _macdIndicator.Fast; }
		}

		[Output("Signal Line", Style = LineStyle.Solid, Color = OutputColor.Red, Thickness = 1, GroupName = "FR2")]
		public IIndicatorDataSeries Signal
		{
			get { return _macdIndicator.Signal; }
		}

		[Output("Histogram", Style = LineStyle.Histogram, Color = OutputColor.LightBlue, Thickness = 1, GroupName = "FR2")]
		public IIndicatorDataSeries OsMA
		{
			get { return _macdIndicator.OsMA; }
		}

		[Output("RSI", Style = LineStyle.Solid, Color = OutputColor.LightBlue, Thickness = 2, GroupName = "FR1")]
		public IIndicatorDataSeries RSIndex
		{
			get { return _rsiIndicator.RsIndex; }
		}

		[Output("RSI OB Level", Style = LineStyle.DashDot, Color = OutputColor.Red, Thickness = 1, GroupName = "FR1")]
		public IDataSeries RSIOBLevel { get; private set; }

		[Output("RSI Mid Level", Style = LineStyle.DashDot, Color = OutputColor.Gray, Thickness = 1, GroupName = "FR1")]
		public IDataSeries RSIMidLevel { get; private set; }

		[Output("RSI OS Level", Style = LineStyle.DashDot, Color = OutputColor.Red, Thickness = 1, GroupName = "FR1")]
		public IDataSeries RSIOSLevel { get; private set; }

		#endregion

		#region Triggers
		[Trigger("Complex Long Trend")]
		public ITriggerDataSeries ComplexLongTrend { get; set; }

		[Trigger("Complex Short Trend")]
		public ITriggerDataSeries ComplexShortTrend { get; set; }

		// Holds the bearish count (0–3) per bar, which is read back by All.Cross.
		public IIndicatorDataSeries ShortEntryCond { get; set; }

		// Holds the bullish count (0–3) per bar, which is read back by All.Cross.
		public IIndicatorDataSeries LongEntryCond { get; set; }

		public ITriggerDataSeries ShortSetup { get; set; }

		public ITriggerDataSeries LongSetup { get; set; }

		#endregion
         
		#region Methods
		protected override void OnInitialize()
		{
            // call the base initializer
            base.OnInitialize();

			_slowIndicator = CreateIndicator<MovingAverageIndicator>(e =>
			{
				e.PriceType = SlowPriceType;
				e.Period = SlowPeriod;
				e.MAType = SlowMAType;
			});

			_fastIndicator = CreateIndicator<MovingAverageIndicator>(e =>
			{
				e.PriceType = FastPriceType;
				e.Period = FastPeriod;
				e.MAType = FastMAType;
			});

			_rsiIndicator = CreateIndicator<RelativeStrengthIndexIndicator>(e =>
			{
				e.Price = RsiPriceType;
				e.Tpr = RsiPeriod;
			});

			_macdIndicator = CreateIndicator<MovingAverageConvergenceDivergenceIndicator>(e =>
			{
				e.FastMaType = MacdFastMaType;
				e.FastPeriod = MacdFastPeriod;
				e.FastPriceType = MacdFastPriceType;
				e.SlowMaType = MacdSlowMaType;
				e.SlowPeriod = MacdSlowPeriod;
				e.SlowPriceType = MacdSlowPriceType;
				e.SignalMaType = MacdSignalMaType;
				e.SignalPeriod = MacdSignalPeriod;
			});

			// RSI reference lines at 70, 30 and 50. The 50 series is also the threshold that the
			// RSI conditions compare against.
			RSIOBLevel = CreateConstantSeries(70.0);
			RSIOSLevel = CreateConstantSeries(30.0);
			RSIMidLevel = CreateConstantSeries(50.0);
			// At 2.5, only a sum of 3 lies above this level. A move from 2 (or less) to 3 crosses
			// it, so a setup fires only on the first bar where all three conditions hold.
			EntryCondLevel = CreateConstantSeries(2.5);

		}

		protected override void OnCalculate(int index)
		{

			// LONG CODE
			var entryCondLongTrendMa = LogicalExtension.Greater(FastMa[index], SlowMa[index]);
			var entryCondLongTrendRsi = LogicalExtension.Greater(RSIndex[index], RSIMidLevel[index]);
			var entryCondLongTrendMacd = LogicalExtension.Greater(Fast[index], Signal[index]);
			// The sum is stored as a series so that All.Cross can compare it with the previous
			// bar, not only the current one.
			LongEntryCond[index] = entryCondLongTrendMa + entryCondLongTrendRsi + entryCondLongTrendMacd;

			// single entry signals
			LongSetup[index] = All.Cross(LongEntryCond, EntryCondLevel, index);

			// END LONG CODE

			// SHORT CODE
			var entryCondShortTrendMa = LogicalExtension.Less(FastMa[index], SlowMa[index]);
			var entryCondShortTrendRsi = LogicalExtension.Less(RSIndex[index], RSIMidLevel[index]);
			var entryCondShortTrendMacd = LogicalExtension.Less(Fast[index], Signal[index]);
			ShortEntryCond[index] = entryCondShortTrendMa + entryCondShortTrendRsi + entryCondShortTrendMacd;

			// single entry signals
			ShortSetup[index] = All.Cross(ShortEntryCond, EntryCondLevel, index);

			// END SHORT CODE

			// LONG SIGNAL CODE
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

			// SHORT SIGNAL CODE
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            
			// set our triggers
			ComplexLongTrend[index] = (LogicalExtension.ToBool(entryCondLongTrendMa) && LogicalExtension.ToBool(entryCondLongTrendRsi) && LogicalExtension.ToBool(entryCondLongTrendMacd));
			ComplexShortTrend[index] = (LogicalExtension.ToBool(entryCondShortTrendMa) && LogicalExtension.ToBool(entryCondShortTrendRsi) && LogicalExtension.ToBool(entryCondShortTrendMacd));

			// apply buy / sell triggers
			SetBuySellTriggers(index);

		}

		#endregion
	}
	}
