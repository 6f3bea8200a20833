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
	/// The ChandesTrendScoreTrendSurfingSystem class that represents the Chande's Trend Score Trend Surfing Strategy.
	/// This class inherits from the ExtendedTradingSystem class, and implements the INotAlwaysInTheMarket interface.
	/// </summary>
	[TradingSystem("Chande's TrendScore Trend Surfing System",
			"{FD33F171-B7B9-4DC3-B3D7-D3D1E3D1A6F7}",
			Format = "Chande's TrendScore Trend Surfing System\n" +
					 "Chande's TrendScore (%PriceType%) = %TrendScore%",
			IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s TrendScore indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s TrendScore equals 10 for 2 bars

Long Exit = Chande`s TrendScore crosses below zero

Short Entry = Chande`s TrendScore equals -10 for 2 bars

Short Exit = Chande`s TrenScore crosses above zero

")]
	[LevelLine(0, Style = LineStyle.Solid, Color = OutputColor.Black)]
	public class ChandesTrendScoreTrendSurfingSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
	{
		#region Indicators

		/// <summary>
		/// Created in OnInitialize and read through the TrendScore property.
		/// </summary>
		private ChandesTrendScoreIndicator _indicator;

		#endregion

		#region Parameters

		/// <summary>
		/// This parameter specifies the price data series to be used with the indicator. The default value uses the Close price data series.
		/// </summary>
		[Parameter("Chande's TrendScore Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		/// <summary>
		/// This output contains the Chande's TrendScore indicator values.
		/// </summary>
		[Output("TrendScore", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Orange)]
		public IIndicatorDataSeries TrendScore
		{
			// Returns the indicator's series directly, so the entry checks read the plotted
			// values.
			get { return _indicator.TrendScore; }
		}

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
			// Base initialization must run first so the inherited signal series exist when
			// OnCalculate writes to them.
			base.OnInitialize();

			_indicator = CreateIndicator<ChandesTrendScoreIndicator>(i => { i.PriceType = PriceType; });

			// A constant zero series lets All.Cross detect the score passing through zero.
			_zeroLevel = CreateConstantSeries(0);
		}

		#endregion

		#region Trading Logic

		private IDataSeries _zeroLevel;

		/// <summary>
		/// Overridden OnCalculate method sets the trading rules. This is where all your trading logic is contained.
		/// </summary>
		protected override void OnCalculate(int index)
		{
			// When not in a long position...
			var enterLong1 = TrendScore[index].Equal(10).ToBool();
			// Counts bars back until the score was last not 10; a result of 2 means the current
			// and previous bars are 10 but the one before was not, so entry fires only on the
			// second consecutive bar of 10.
			var enterLong2 = All.BarsSince(TrendScore, index, b => TrendScore[b] != 10) == 2;
			var enterLong = enterLong1 && enterLong2;

			var exitLong = All.Cross(_zeroLevel, TrendScore, index);

			// When not in a short position...
			var enterShort1 = TrendScore[index] == -10;
			// Same two-bar rule for -10: a third or later consecutive bar at -10 gives a count
			// above 2 and no new entry.
			var enterShort2 = All.BarsSince(TrendScore, index, b => TrendScore[b] != -10) == 2;
			var enterShort = enterShort1 && enterShort2;

			var exitShort = All.Cross(TrendScore, _zeroLevel, index);

			// Position state is derived from the signal series up to the previous bar (index + 1),
			// so nothing needs to be stored between calls and the current bar's signals do not
			// affect their own state.
			var longAlert = All.SignalFlag(LongSignal, LongExitSignal, index + 1);
			var shortAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index + 1);

			LongSignal[index] = !longAlert && !shortAlert && enterLong || !longAlert && exitShort && enterLong;

			// When in a long position...
			LongExitSignal[index] = longAlert && exitLong;

			// When not in a short position...
			ShortSignal[index] = !shortAlert && !longAlert && enterShort || !shortAlert && exitLong && enterShort;

			// When in a short position...
			ShortExitSignal[index] = shortAlert && exitShort;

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
