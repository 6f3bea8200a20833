namespace SolnoTix.Algo.Data.TradingSystems
{
	using IxneDor.Algo;
	using SolnoTix.Enums;
	using IxneDor.Algo.Interfaces;
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Data.Indicators;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Utilities;

	/// <summary>
	/// The ChandesTrendMomentumSystem class that represents the Chande's Trend Momentum Trading Strategy.
	/// This class inherits from the ExtendedTradingSystem class, and implements the INotAlwaysInTheMarket interface.
	/// </summary>
	[TradingSystem("Chande's Trend Momentum System",
		"{A6F30339-0E5B-4FE6-B66F-FFD8F56A548D}",
		Format = "Chande's Trend Momentum System\n" +
				 "CMO (%PriceType%,%Period%) = %CMO%\n" +
				 "CMO OB/OS Levels = %CMOOBL% / %CMOOSL%\n" +
				 "CMO Long/Short Entry Levels = %CMOLEL% / %CMOSEL%",
		IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s Momentum Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CMO crosses above its Long Entry Level

Long Exit = CMO crosses below its OverBought Level OR CMO crosses below its Short Entry Level

Short Entry = CMO crosses below its Short Entry Level

Short Exit = CMO crosses above its OverSold Level OR CMO crosses above its Long Entry Level

")]
	public class ChandesTrendMomentumSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
	{
		#region Indicators

		/// <summary>
		/// Created once in OnInitialize; the CMO output property reads through it, so any access
		/// before initialization would dereference a null field.
		/// </summary>
		private ChandesMomentumOscillatorIndicator _indicator;

		#endregion

		#region Parameters

		/// <summary>
		/// This parameter specifies the price data series to be used with the Chande's Momentum Oscillator indicator. The default value is the close price data series.
		/// </summary>
		[Parameter("Chande's Mom. Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chande's Momentum Oscillator indicator to calculate CMO values. The default value is 14.
		/// </summary>
		[Parameter("Chande's Mom. Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int Period { get; set; }

		/// <summary>
		/// This parameter specifies the Chande's Momentum Oscillator OverBought Level. The default value is 50.
		/// </summary>
		[Parameter("Chande's Mom. Osc. OverBought Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 100)]
		public int CMOOBL { get; set; }

		/// <summary>
		/// This parameter specifies the Chande's Momentum Oscillator OverSold Level. The default value is -50.
		/// </summary>
		[Parameter("Chande's Mom. Osc. OverSold Level", ParameterType.Integer, DefaultValue = -50, MinValue = -100, MaxValue = 0)]
		public int CMOOSL { get; set; }

		/// <summary>
		/// This parameter specifies the Chande's Momentum Oscillator Long Entry Level. The default value is 10.
		/// </summary>
		[Parameter("Chande's Mom. Osc. Long Entry Level", ParameterType.Integer, DefaultValue = 10, MinValue = 0, MaxValue = 100)]
		public int CMOLL { get; set; }

		/// <summary>
		/// This parameter specifies the Chande's Momentum Oscillator Short Entry Level. The default value is -10.
		/// </summary>
		[Parameter("Chande's Mom. Osc. Short Entry Level", ParameterType.Integer, DefaultValue = -10, MinValue = -9999, MaxValue = 0)]
		public int CMOSL { get; set; }

		/// <summary>
		/// This output contains the calculated Chande's Momentum Oscillator indicator values.
		/// </summary>
		[Output("CMO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries CMO
		{
			// Returns the indicator's own series rather than a copy, so the crossing tests below
			// read the same values the chart plots.
			get { return _indicator.CMO; }
		}

		/// <summary>
		/// This output contains the CMO OverBought Level constant series.
		/// </summary>
		[Output("CMO OB Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries CMOOBLevel { get; private set; }

		/// <summary>
		/// This output contains the CMO OverSold Level constant series.
		/// </summary>
		[Output("CMO OS Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries CMOOSLevel { get; private set; }

		/// <summary>
		/// This output contains the CMO Long Entry Level constant series.
		/// </summary>
		[Output("CMO Long Entry Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries CMOLEL { get; private set; }

		/// <summary>
		/// This output contains the CMO Short Entry Level constant series.
		/// </summary>
		[Output("CMO Short Entry Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries CMOSEL { get; private set; }

		/// <summary>
		/// This action is triggered when a long exit signal is detected.
		/// </summary>
		[Trigger("Long Exit Signal")]
		[Alert("Long exit signal detected!", "others")]
		public virtual ITriggerDataSeries LongExitSignal { get; set; }

		/// <summary>
		/// This action is triggered when a short exit signal is detected.
		/// </summary>
		[Trigger("Short Exit Signal")]
		[Alert("Short exit signal detected!", "others")]
		public virtual ITriggerDataSeries ShortExitSignal { get; set; }

		#endregion

		#region Initialize Indicators

		/// <summary>
		/// Overridden OnInitialize method that initializes the indicators used by the trading system at start-up.
		/// </summary>
		protected override void OnInitialize()
		{
			// The base initialization runs first so the inherited signal and trigger series exist
			// before this system's indicator and level series are built.
			base.OnInitialize();

			// Period and PriceType are copied into the indicator once at start-up; later changes
			// to these parameters are not seen by the existing indicator.
			_indicator = CreateIndicator<ChandesMomentumOscillatorIndicator>(e => { e.Period = this.Period; e.PriceType = this.PriceType; });

			// Each level is turned into a constant series so it can be passed to All.Cross, which
			// compares two series at an index rather than a series and a number.
			CMOOBLevel = CreateConstantSeries(CMOOBL);
			CMOOSLevel = CreateConstantSeries(CMOOSL);
			// Note the naming swap: the CMOLL parameter feeds the CMOLEL output, and CMOSL feeds
			// CMOSEL.
			CMOLEL = CreateConstantSeries(CMOLL);
			CMOSEL = CreateConstantSeries(CMOSL);
		}

		#endregion

		#region Trading Logic

		/// <summary>
		/// These flags carry position state from one OnCalculate call to the next, so they assume
		/// bars are processed in order; recalculating a single bar out of sequence would read stale
		/// state.
		/// </summary>
		private bool LongTradeAlert;
		private bool ShortTradeAlert;

		/// <summary>
		/// Overridden OnCalculate method sets the trading rules. This is where all your trading logic is contained.
		/// </summary>
		protected override void OnCalculate(int index)
		{
			// All.Cross(a, b, index) is used throughout with the rising series first, so swapping
			// the arguments turns an upward cross into a downward one.
			var enterLong = All.Cross(CMO, CMOLEL, index);
			// The long exit fires on a fall through either the overbought level or the short entry
			// level; with defaults, a move from 55 to 45 crosses 50 and exits.
			var exitLong = All.Cross(CMOOBLevel, CMO, index) || All.Cross(CMOSEL, CMO, index);

			// The short entry is the same crossing as the second long exit condition, so one bar
			// can both close a long and open a short.
			var enterShort = All.Cross(CMOSEL, CMO, index);
			// The short exit mirrors the long exit, using the long entry level and the oversold
			// level.
			var exitShort = All.Cross(CMO, CMOLEL, index) || All.Cross(CMO, CMOOSLevel, index);

			// When not in a long position...
			LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && enterLong || !LongTradeAlert && exitShort && enterLong;

			// When in a long position...
			LongExitSignal[index] = LongTradeAlert && exitLong;

			// When not in a short position...
			ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && enterShort || !ShortTradeAlert && exitLong && enterShort;

			// When in a short position...
			ShortExitSignal[index] = ShortTradeAlert && exitShort;

			// Update the long and short trade alerts.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			// Both flags are refreshed only after all four signals for this bar are written, so
			// the signals above are always judged against the previous bar's state.
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

			// The OpenBuy, CloseBuy, OpenSell and CloseSell are special trigger series used
			// for trading.

			// The OpenBuy trigger is set when the current position has no market entries and
			// the trading system has been designed to signal a long entry.
			OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];

			// The CloseBuy trigger is set when the current position has market entries and
			// the trading system has been designed to signal a long exit.
			CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

			// The OpenSell trigger is set when the current position has no market entries and
			// the trading system has been designed to signal a short entry.
			OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];

			// The CloseSell trigger is set when the current position has market entries and
			// the trading system has been designed to signal a short exit.
			CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
		}

		#endregion
	}
}
