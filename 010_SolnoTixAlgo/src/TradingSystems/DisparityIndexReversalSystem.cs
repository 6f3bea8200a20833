/*
 * Implements a Disparity Index reversal system that does not stay in the market. Entries come from
 * the index crossing back out of the overbought or oversold zone. Exits come from any later cross
 * of the zero, overbought or oversold line. Two boolean fields carry the open-trade state from one
 * bar to the next, and orders are written directly against live position counts. Because that
 * state lives in fields, OnCalculate depends on being called in increasing index order.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Disparity Index Reversal System", "{ECF7F672-014B-4959-B5E9-21F927BE79D2}",
		Format="Disparity Index Reversal System\r\nDI (%PriceType%,%Period%,%matype%) = %DisparityIndex%, DI OB/OS Levels = %DIOBL% / %DIOSL%", 
		IsOverlay=false, Description=@"
Overview

This trading system uses the Disparity Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Disparity Index crosses above its OverSold Level

Long Exit = Disparity Index crosses below its OverBought Level, its Zero Level, or its OverSold Level

Short Entry = Disparity Index crosses below its OverBought Level

Short Exit = Disparity Index crosses above its OverSold Level, its Zero Level, or its OverBought Level

")]
	public class DisparityIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
	{
		#region Indicator Variable

		private DisparityIndexIndicator _indicator;
		/// <summary>
		/// Recomputed at the end of each OnCalculate and read at the start of the next one, so the
		/// gating on signals always sees the previous bar's state.
		/// </summary>
		private bool LongTradeAlert;
		private bool ShortTradeAlert;

		#endregion Indicator Variable

		#region Inputs

		[Parameter("Disparity Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		[Parameter("Disparity Index Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
		public int Period { get; set; }

		[Parameter("Disparity Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType { get; set; }

		/// <summary>
		/// Limited to be at least 0, while the oversold level below is at most 0, so the zero line
		/// always lies between them; the defaults are 0.5 and -0.5.
		/// </summary>
		[Parameter("DI OverBought Level", ParameterType.Double, DefaultValue = 0.5d, MinValue = 0.0d)]
		public double DIOBL { get; set; }

		[Parameter("DI OverSold Level", ParameterType.Double, DefaultValue = -0.5d, MinValue = -9999d, MaxValue = 0.0d)]
		public double DIOSL { get; set; }

		#endregion Inputs

		#region Outputs

		[Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries DisparityIndex { get { return _indicator.DisparityIndex; } }

		[Output("DI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries DIOBLevel { get; private set; }

		[Output("DI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries DIOSLevel { get; private set; }

		[Output("Disparity Index Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries DIZeroLevel { get; private set; }

		[Trend(Symbol.ArrowUp, OutputColor.Red, SymbolColor = OutputColor.Red)]
		[Trigger("DI OB Zone")]
		public ITriggerDataSeries DIOBZone { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
		[Trigger("DI OS Zone")]
		public ITriggerDataSeries DIOSZone { get; set; }

		[Alert("Long exit signal detected!", "others")]
		[Trigger("Long Exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
		public virtual ITriggerDataSeries LongExitSignal { get; set; }

		[Alert("Short exit signal detected!", "others")]
		[Trigger("Short exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
		public virtual ITriggerDataSeries ShortExitSignal { get; set; }

		#endregion Outputs


		protected override void OnInitialize()
		{
            base.OnInitialize();

			_indicator = CreateIndicator<DisparityIndexIndicator>(i =>
			{
				i.Period = Period;
				i.PriceType = PriceType;
				i.MAType = MAType;
			});
			DIOBLevel = CreateConstantSeries(DIOBL);
			DIOSLevel = CreateConstantSeries(DIOSL);
			DIZeroLevel = CreateConstantSeries(0);
		}


		protected override void OnCalculate(int index)
		{
			// Zones are inclusive, unlike the crosses: with defaults, an index of exactly 0.5
			// already counts as overbought.
			DIOBZone[index] = (DisparityIndex[index] >= DIOBLevel[index]);
			DIOSZone[index] = (DisparityIndex[index] <= DIOSLevel[index]);

			var longCondition1 = All.Cross(DisparityIndex, DIOSLevel, index);
			// The lc2 conditions all pass the index second, the reverse of longCondition1, so each
			// one is a downward cross of its level.
			var lc2a = All.Cross(DIOSLevel, DisparityIndex, index);
			var lc2b = All.Cross(DIOBLevel, DisparityIndex, index);
			var lc2c = All.Cross(DIZeroLevel, DisparityIndex, index);

			var longCondition2 = (lc2a || lc2b || lc2c);
			// This is the same cross as lc2b, so whenever a short entry condition holds,
			// longCondition2 holds as well.
			var shortCondition1 = All.Cross(DIOBLevel, DisparityIndex, index);

			var sc2a = All.Cross(DisparityIndex, DIOBLevel, index);
			var sc2b = All.Cross(DisparityIndex, DIOSLevel, index);
			var sc2c = All.Cross(DisparityIndex, DIZeroLevel, index);

			var shortCondition2 = (sc2a || sc2b || sc2c);
			// Since sc2b repeats longCondition1, the second clause holds whenever longCondition1
			// does and no long alert is active. A long entry can therefore fire while a short
			// alert is open, on the same bar that produces the short exit.
			LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && longCondition1) || (!LongTradeAlert && shortCondition2 && longCondition1);
			// An exit is only reported while a long alert from an earlier entry is active;
			// otherwise the series is false.
			LongExitSignal[index] = (LongTradeAlert) ? longCondition2 : false;

			ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && shortCondition1) || (!ShortTradeAlert && longCondition2 && shortCondition1);
			ShortExitSignal[index] = (ShortTradeAlert) ? shortCondition2 : false;

			// Computed after this bar's signals and exits are written, so they describe the state
			// the next bar starts from.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

			// SetBuySellTriggers is not used here. An order opens only when no position of that
			// side exists and closes only when one does, so a repeated entry signal is ignored
			// while a position is held.
			OpenBuy[index] = (Trading.GetBuyPositionCount() == 0 && LongSignal[index]);
			
			CloseBuy[index] = (Trading.GetBuyPositionCount() > 0 && LongExitSignal[index]);
			
			OpenSell[index] = (Trading.GetSellPositionCount() == 0 && ShortSignal[index]);
			
			CloseSell[index] = (Trading.GetSellPositionCount() > 0 && ShortExitSignal[index]);
		}
	}
}
