/*
 * Builds a breakout system on the Donchian Channel with an optional confirmation step and two
 * signal methods. A breakout is the close crossing above the upper band or below the lower band.
 * With confirmation on, the breakout bar's high or low becomes a plotted level that the close has
 * to cross within two bars. Long and short setups are computed first; the chosen method then
 * either passes them on as they are or filters each against the opposite one.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Donchian Channel Breakout System", "{046F9CF6-28F1-47D3-B620-3DF502E25377}",
		Format = "Donchian Channel Breakout System\r\nDU / DM / DL (%Period%) = %DU% / %DM% / %DL%", 
		IsOverlay=true, 
		Description=@"
Overview

This trading system uses the Donchian Channel to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Donchian Channel; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Donchian Channel; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
	public class DonchianChannelBreakoutSystem : ExtendedTradingSystem
	{
		#region Indicator Variables

		/// <summary>
		/// Raw close, high and low series; Cross, BarsSince and ValueWhen all work on series, not
		/// single values.
		/// </summary>
		private IDataSeries _c;
		private IDataSeries _h;
		private IDataSeries _l;
		private DonchianChannelIndicator _indicator;

		#endregion Indicator Variables

		#region Inputs
		[Parameter("Donchian Channel Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
		public int Period { get; set; }

		[Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
		public YesNo PriceConfirmation { get; set; }

		/// <summary>
		/// AlertForAll passes every setup through; any other value routes the setups through
		/// All.SignalRemove.
		/// </summary>
		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }

		#endregion Inputs 

		#region Outputs
		[Output("Donchian-Upper", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries DU { get { return _indicator.DU; } }
		[Output("Donchian-Lower", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries DL { get { return _indicator.DL; } }
		[Output("Donchian-Middle", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries DM { get { return _indicator.DM; } }
		[Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
		public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

		[Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness = 2)]
		public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

		[Alert("Long signal detected!", "others")]
		[Trigger("Long Signal")]
		[Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
		public override ITriggerDataSeries LongSignal { get; set; }

		[Trigger("Short Signal")]
		[Alert("Short signal detected!", "others")]
		[Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
		public override ITriggerDataSeries ShortSignal { get; set; }

		/// <summary>
		/// Held as series instead of locals, because BarsSince and ValueWhen look back at earlier
		/// bars of these values.
		/// </summary>
		public ITriggerDataSeries LongEntryCond1 { get; set; }
		public ITriggerDataSeries ShortEntryCond1 { get; set; }
		public ITriggerDataSeries ShortSetup { get; set; }

		public ITriggerDataSeries LongSetup { get; set; }

		#endregion Outputs

		protected override void OnInitialize()
		{
            base.OnInitialize();

			_indicator = CreateIndicator<DonchianChannelIndicator>(i => i.Period = Period);

			_c = CreateSeries(DataSeriesType.Close);
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			LongEntryCond1[index] = All.Cross(_c, DU, index);
			// True while the last breakout is at most 2 bars old: a breakout at bar 100 keeps this
			// true at bars 100, 101 and 102, and false from bar 103.
			var CondBstarCalc_L = All.BarsSince(LongEntryCond1, index) <= 2;

			// Within that window and with confirmation on, this stores the high of the most recent
			// breakout bar, taken by ValueWhen; everywhere else it stores NaN.
			LongEntryCond3_PCL[index] = If(CondBstarCalc_L && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);

			var LongEntryCond3 = All.Cross(_c, LongEntryCond3_PCL, index);

			// With confirmation off, the raw breakout is the setup; with it on, the close must
			// cross the stored high while the window is still open.
			LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], If(CondBstarCalc_L && LongEntryCond3, true, false));

			ShortEntryCond1[index] = All.Cross(DL, _c, index);
			var CondBstarCalc_S = All.BarsSince(ShortEntryCond1, index) <= 2;

			ShortEntryCond3_PCL[index] = If(CondBstarCalc_S && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);

			var ShortEntryCond3 = All.Cross(ShortEntryCond3_PCL, _c, index);

			// Must be written before the signals below, since SignalRemove reads both setup series
			// at this index.
			ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], If(CondBstarCalc_S && ShortEntryCond3, true, false));

			// The short setup is passed as the opposing series here, and the next line reverses
			// the pair.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			SetBuySellTriggers(index);
		}
	}
}
