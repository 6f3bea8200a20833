/*
 * Turns +DI / -DI crossovers into entries that need the close to break a price level recorded at
 * the latest crossover; exits come on the reverse crossover. OnCalculate marks the crossovers and
 * records the high or low of the most recent one as the extreme point. It then builds the setups
 * and gates entries and exits with LongTradeAlert and ShortTradeAlert, which carry state over from
 * the previous bar. Orders open only when the Trading position count on that side is zero, and
 * close only when it is above zero.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Directional Movement Index \"Extreme Point Rule\" System", "{64F4B822-900C-4F58-9298-EA4C0AE1E6AF}", IsOverlay = true,
		Format = "Directional Movement Index \"Extreme Point Rule\" System\r\n" +
				 "+DI (%Period%) = %PlusDI%, -DI (%Period%) = %MinusDI%\r\n" +
				 "Long \"Entreme Point\" = %LongExtremePoint%, Short \"Extreme Point\" = %ShortExtremePoint%",
		Description = @"
Overview

This trading system uses the Directional Movement Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = +DI is greater than -DI and the Close price crosses above the High price of the bar when +DI crossed above -DI

Long Exit = +DI crosses below -DI

Short Entry = +DI is less than -DI and the Close price crosses below the Low price of bar when +DI crossed below -DI

Short Exit = +DI crosses above -DI

")]
	public class DirectionalMovementIndexExtremePointRuleSystem : ExtendedTradingSystem, 
		INotAlwaysInTheMarket
	{

		/// <summary>
		/// Read in OnCalculate before being updated at its end, so each call sees the previous
		/// bar's state. This relies on bars arriving in order, once each.
		/// </summary>
		bool LongTradeAlert;
		bool ShortTradeAlert;
		DirectionalMovementIndexIndicator _indicator;
		IDataSeries _h;
		IDataSeries _l;
		IDataSeries _c;

		//-----------------> inputs
		[Parameter("DMI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
		public int Period
		{ get; set; }


		//-----------------> plots
		[Output("+DI", GroupName = "FR1", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }

		[Output("-DI", GroupName = "FR1", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }

		[Output("Long EP Level", Color = OutputColor.Blue, Style = LineStyle.Points, Thickness = 1)]
		public IIndicatorDataSeries LongExtremePoint { get; set; }

		[Output("Short EP Level", Color = OutputColor.Red, Style = LineStyle.Points, Thickness = 1)]
		public IIndicatorDataSeries ShortExtremePoint { get; set; }

		[Trigger("Long exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
		[Alert("Long exit signal detected!", "others")]
		public virtual ITriggerDataSeries LongExitSignal { get; set; }


		[Trigger("Short exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
		[Alert("Short exit signal detected!", "others")]
		public virtual ITriggerDataSeries ShortExitSignal { get; set; }

		public ITriggerDataSeries LongExitSetup { get; set; }

		public ITriggerDataSeries ShortExitSetup {get; set; }



		protected override void OnInitialize()
		{
			base.OnInitialize();
			_indicator = CreateIndicator<DirectionalMovementIndexIndicator>(e =>
				{
					e.Period = Period;
				});
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
			_c = CreateSeries(DataSeriesType.Close);
		}


		protected override void OnCalculate(int index)
		{
			// LongExitSetup marks -DI crossing +DI. ShortExitSetup marks the reverse crossover,
			// which is the bullish one.
			LongExitSetup[index] = All.Cross(MinusDI, PlusDI, index);
			ShortExitSetup[index] = All.Cross(PlusDI, MinusDI, index);
			// The long level is the high of the latest bar where ShortExitSetup was true. The
			// short level is the low of the latest bar where LongExitSetup was true.
			LongExtremePoint[index] = All.ValueWhen(_h, index, 1, i => ShortExitSetup[i]);
			ShortExtremePoint[index] = All.ValueWhen(_l, index, 1, i => LongExitSetup[i]);

			bool plusDiIsGreater = PlusDI[index] > MinusDI[index];
			bool crossAboveLongEp = All.Cross(_c, LongExtremePoint, index);
			bool isLongSetup = plusDiIsGreater && crossAboveLongEp;

			bool plusDiIsLess = PlusDI[index] < MinusDI[index];
			bool crossBelowShortEp = All.Cross(ShortExtremePoint, _c, index);
			bool isShortSetup = plusDiIsLess && crossBelowShortEp;

			// Because && binds tighter than ||, this reduces to isLongSetup && !LongTradeAlert &&
			// (!ShortTradeAlert || ShortExitSetup[index]). For example, while a short alert is
			// active, a long fires only on a bar that also holds the bullish crossover.
			LongSignal[index] = ((!LongTradeAlert && !ShortTradeAlert) && isLongSetup) || (LongTradeAlert == false && ShortExitSetup[index]) && isLongSetup;
			// An exit fires only while a long is flagged from earlier bars.
			LongExitSignal[index] = LongTradeAlert && LongExitSetup[index];

			ShortSignal[index] = ((!ShortTradeAlert && !LongTradeAlert) && isShortSetup) || ((ShortTradeAlert == false) && LongExitSetup[index]) && isShortSetup;
			ShortExitSignal[index] = ShortTradeAlert && ShortExitSetup[index];

			// Updated after every signal is written; placed earlier, the entry and exit checks
			// would see this bar's own flags.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

			// Position counts are read live each bar, so an order is opened only when flat on that
			// side and closed only while holding one.
			OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
			CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

			OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
			CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
		}
	}
}
