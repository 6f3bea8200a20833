/*
 * Produces long and short signals when the close breaks out of a Darvas box, with optional
 * confirmation. OnInitialize builds the box indicator with the chosen period and creates the high,
 * low and close series. OnCalculate runs once per bar in three stages. First it marks raw crosses
 * of the box edges. Then, inside a two-bar window after a cross, it can require the close to pass
 * the breakout bar's high or low. Last, it filters setups by signal method before calling
 * SetBuySellTriggers. TopBox and BottomBox read straight from the indicator, so they are only
 * usable after OnInitialize.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Darvas Box Breakout System", "{29266755-1B2F-4125-81BD-34564D417E06}", IsOverlay = true,
		Format = "Darvas Box Breakout System\r\n" +
				 "Darvas Box Top / Bottom (%Period%) = %TopBox% / %BottomBox%",
		Description = @"
Overview

This trading system uses the Darvas Box to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Top Darvas Box; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Bottom Darvas Box; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
	
")]

	public class DarvasBoxBreakoutSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Source of TopBox and BottomBox; it is null until OnInitialize runs.
		/// </summary>
		DarvasBoxIndicator _indicator;
		IDataSeries _h;
		IDataSeries _c;
		IDataSeries _l;

		//-> Inputs
		[Parameter("Darvas Box Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
		public int Period
		{ get; set; }

		[Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
		public YesNo PriceConfirmation { get; set; }

		/// <summary>
		/// AlertForAll passes every setup straight through; any other value sends the setups
		/// through SignalRemove against the opposite side.
		/// </summary>
		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }


		//>> Plots
		[Output("Top Box", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
		public IIndicatorDataSeries TopBox { get { return _indicator.TopBox; } }

		[Output("Bottom Box", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
		public IIndicatorDataSeries BottomBox { get { return _indicator.BottomBox; } }

		/// <summary>
		/// Holds the most recent breakout bar's high while confirmation is pending, and NaN
		/// otherwise, so gaps appear between plotted points.
		/// </summary>
		[Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
		public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

		[Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness = 2)]
		public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }


		//- Signals / Events / Alerts

		[Trigger("Long Signal")]
		[Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
		[Alert("Long signal detected!", "others")]
		public override ITriggerDataSeries LongSignal { get; set; }


		[Trigger("Short Signal")]
		[Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
		[Alert("Short signal detected!", "others")]
		public override ITriggerDataSeries ShortSignal { get; set; }

		/// <summary>
		/// True on bars where the close crosses TopBox; this is the raw breakout before any
		/// confirmation is applied.
		/// </summary>
		public ITriggerDataSeries LongEntryCond1 { get; set; }

		public ITriggerDataSeries ShortEntryCond1 { get; set; }

		/// <summary>
		/// Final long setup after the optional confirmation step; LongSignal is built from it.
		/// </summary>
		public ITriggerDataSeries LongSetup { get; set; }

		public ITriggerDataSeries ShortSetup { get; set; }


		protected override void OnInitialize()
		{
			base.OnInitialize();
			_indicator = CreateIndicator<DarvasBoxIndicator>(e=>
				{
					e.Period = Period;
				});
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
			_c = CreateSeries(DataSeriesType.Close);
		}


		protected override void OnCalculate(int index)
		{
			// The short side swaps the arguments of Cross to test the opposite direction against
			// BottomBox.
			LongEntryCond1[index] = All.Cross(_c, TopBox, index);
			// The window stays open while BarsSince reports two bars or fewer since the last raw
			// breakout.
			bool longFlagState = All.BarsSince(LongEntryCond1,index) <= 2;
			// If is an ordinary method, so ValueWhen is evaluated on every bar even when
			// confirmation is off. Its result is replaced by NaN outside the window or when
			// confirmation is not required.
			LongEntryCond3_PCL[index] = If((longFlagState && PriceConfirmation == YesNo.Yes), All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
			bool longPcl = All.Cross(_c, LongEntryCond3_PCL, index);
			// Without confirmation the raw breakout is the setup. With confirmation, the close
			// must cross the stored breakout high while the window is still open.
			LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], (longFlagState && longPcl));

			// Mirror of the long side: the close crossing below BottomBox, confirmed against the
			// breakout bar's low.
			ShortEntryCond1[index] = All.Cross(BottomBox, _c, index);
			bool shortFlagState = All.BarsSince(ShortEntryCond1, index) <= 2;
			ShortEntryCond3_PCL[index] = If((shortFlagState && PriceConfirmation == YesNo.Yes), All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
			bool shortPcl = All.Cross(ShortEntryCond3_PCL, _c, index);
			ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], (shortFlagState && shortPcl));


			// Both branches are computed every bar. Outside AlertForAll mode, SignalRemove filters
			// each setup against the opposite setup series.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			// Runs only after both signals for this bar are written, so it sees their final
			// values.
			SetBuySellTriggers(index);
		}
	}
}
