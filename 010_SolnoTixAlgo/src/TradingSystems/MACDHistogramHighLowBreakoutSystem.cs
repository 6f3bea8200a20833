/*
 * Turns the MACD histogram into breakout signals. On each bar the histogram is tested against its
 * highest and lowest values over the previous LBP bars, and crossing above the high band or below
 * the low band marks a breakout. With price confirmation on, a breakout becomes a setup only if
 * the close crosses that bar's high (long) or low (short) on the breakout bar or one of the next
 * two. Setups become LongSignal and ShortSignal either directly or through All.SignalRemove, and
 * SetBuySellTriggers runs last on each bar.
 */
using System.ComponentModel;
using SolnoTix;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Entities;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using Color = SolnoTix.Algo.Attributes.Color;
using Bar = SolnoTix.IBar;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("MACD Histogram High / Low Breakout System", "{85E046E2-9F28-476F-AECB-FC38B064A814}",
		Format = "MACD Histogram High / Low Breakout System\r\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%\r\nMACD HHV (%LBP%) = %OsMaHHV%, MACD LLV (%LBP%) = %OsMaLLV%",
		IsOverlay = true,
		Description = "\r\nOverview\r\n\r\nThis trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\r\n\r\nLong Signal = MACD Histogram crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars\r\n\r\nShort Signal = MACD Histogram crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars\r\n\r\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n")]
	public class MACDHistogramHighLowBreakoutSystem : MACDSystemBase
	{
		private IDataSeries _c;
		private IDataSeries _h;
		private IDataSeries _l;

		/// <summary>
		/// Number of earlier histogram bars searched for the bands. At the minimum of 1, each band
		/// is simply the previous bar's histogram value.
		/// </summary>
		[Parameter("MACD High/Low Lookback Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 20, Order = 11)]
		public int LBP { get; set; }

		[Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No, Order = 12)]
		public YesNo PriceConfirmation { get; set; }

		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll, Order = 13)]
		public SignalMethod SDS { get; set; }

		[Output("Long Signal PCL", Color = OutputColor.Green, Thickness = 2, Style = LineStyle.Points)]
		public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

		[Output("Short Signal PCL", Color = OutputColor.Pink, Thickness = 2, Style = LineStyle.Points)]
		public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }


		[Output("MACD Histogram HHV", GroupName = "Fr1", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries OsMaHHV { get; set; }

		[Output("MACD Histogram LLV", GroupName = "Fr1", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries OsMaLLV { get; set; }

		[Output("MACD Zero Line", GroupName = "Fr1", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IIndicatorDataSeries MacdZeroLevel { get; set; }

		/// <summary>
		/// Returns the base series unchanged so that it can carry this Output attribute; Signal and
		/// OsMA below do the same.
		/// </summary>
		[Output("MACD Fast Line", GroupName = "Fr1", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public override IIndicatorDataSeries Fast
		{
			get => base.Fast;
		}
		[Output("MACD Signal Line", GroupName = "Fr1", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public override IIndicatorDataSeries Signal
		{
			get => base.Signal;
		} 
		[Output("MACD Histogram", GroupName = "Fr1", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Aqua)]
		public override IIndicatorDataSeries OsMA
		{
			get => base.OsMA;
		}

		[Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
		[Alert("Long signal detected!", "others")]
		[Trigger("Long Signal")]
		public override ITriggerDataSeries LongSignal { get; set; }

		[Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
		[Trigger("Short Signal")]
		[Alert("Short signal detected!", "others")]
		public override ITriggerDataSeries ShortSignal { get; set; }

		/// <summary>
		/// These are kept as series rather than locals because BarsSince, ValueWhen and
		/// SignalRemove read their values from earlier bars.
		/// </summary>
		public ITriggerDataSeries LongEntryCond1 { get; set; }
		public ITriggerDataSeries ShortEntryCond1 { get; set; }
		public ITriggerDataSeries LongSetup { get; set; }
		public ITriggerDataSeries ShortSetup { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_h = CreateSeries(DataSeriesType.High);
			_c = CreateSeries(DataSeriesType.Close);
			_l = CreateSeries(DataSeriesType.Low);
		}
		
		protected override void OnCalculate(int index)
		{
			MacdZeroLevel[index] = 0;
			
			// The value stored for this bar is the HHV of the bars before it (index + 1 on), so the
			// band lags one bar and excludes the current histogram value. If HHV included the
			// current bar, the histogram could never rise above it.
			OsMaHHV[index] = All.HHV(OsMA, index + 1, LBP);
			
			// The low band lags one bar in the same way, so the histogram can fall below the
			// lowest value of the earlier bars.
			OsMaLLV[index] = All.LLV(OsMA, index + 1, LBP);

            LongEntryCond1[index] = All.Cross(OsMA, OsMaHHV, index);
			// True on the breakout bar (BarsSince 0) and on the next two bars. A breakout on bar t
			// therefore opens a confirmation window over t, t+1 and t+2.
			bool LongCond2 = All.BarsSince(LongEntryCond1, index) <= 2;
			
			// With confirmation on and the window open, this holds the high of the latest bar
			// where LongEntryCond1 was true; otherwise it is NaN. Example: a breakout bar with a
			// high of 105 stores 105 on that bar and on the two bars after it.
			LongEntryCond3_PCL[index] = If(LongCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            // Closes of 104 and then 106 against that 105 level put the cross on the second bar,
            // which makes it the setup bar.
            bool LongCond3 = All.Cross(_c, LongEntryCond3_PCL, index);
			
            // Without confirmation, the breakout bar itself is the setup. With confirmation, the
            // close must cross the level while the window is still open.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], LongCond2 && LongCond3);

            // The arguments are reversed from the long test, so this marks the histogram falling
            // below its lagged low band.
            ShortEntryCond1[index] = All.Cross(OsMaLLV, OsMA, index);
			bool ShortCond2 = All.BarsSince(ShortEntryCond1, index) <= 2;
			// Mirror of the long level: the low of the latest downside breakout bar while the
			// window is open, otherwise NaN.
			ShortEntryCond3_PCL[index] = If(ShortCond2 && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
			
			// Close crossing below that low, again with the arguments reversed from the long side.
			bool ShortCond3 = All.Cross(ShortEntryCond3_PCL, _c, index);
            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], ShortCond2 && ShortCond3);

            // AlertForAll passes every setup through. Otherwise the setup and the opposing setup
            // series go to All.SignalRemove, with their order swapped on the short line.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            SetBuySellTriggers(index);
        }
	}
}
