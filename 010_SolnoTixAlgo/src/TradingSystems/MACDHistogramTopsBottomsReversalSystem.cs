/*
 * Colours the MACD histogram by direction and flags five-bar turning points in it. Each bar is
 * compared with the bar before it (index + 1) to fill one of two histogram series. A chain of
 * comparisons across the current bar and the four before it then marks a trough as a long setup or
 * a peak as a short setup. Setups become signals directly or through All.SignalRemove, and
 * SetBuySellTriggers runs last.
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
    [TradingSystem("MACD Histogram Tops / Bottoms Reversal System", "{C491B7B3-90A9-448D-9631-DDB21AC0231E}",
        Format = "MACD Histogram Tops / Bottoms Reversal System\r\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\nThis trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\r\n\r\nLong Signal = MACD Histogram forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the MACD Histogram is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal\r\n\r\nShort Signal = MACD Histogram forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the MACD Histogram is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal\r\n\r\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n")]
	public class MACDHistogramTopsBottomsReversalSystem : MACDSystemBase
	{
		[Parameter("Method for Generating Signals", ParameterType.Enumeration, 10, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }
		
		// Holds the histogram value when it is at or above the previous bar's value, otherwise
		// NaN. OsMA_Down takes only the strictly lower bars, so a flat bar counts as rising.
		[Output("MACD (Blue Histogram)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries OsMA_Up { get; set; }
		
		[Output("MACD (Red Histogram)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
		public IIndicatorDataSeries OsMA_Down { get; set; }

		[Output("MACD Zero Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries MacdZeroLevel { get; private set; }

		public ITriggerDataSeries LongSetup { get; set; }
		public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
		{
			base.OnInitialize();
			// A constant zero series built once here, so OnCalculate never writes it.
			MacdZeroLevel = CreateConstantSeries(0);
		}
		
        protected override void OnCalculate(int index)
		{
            OsMA_Up[index] = If(OsMA[index] >= OsMA[index + 1], OsMA[index], double.NaN);
            OsMA_Down[index] = If(OsMA[index] < OsMA[index + 1], OsMA[index], double.NaN);
			
			// The trough sits two bars back (index + 2): the two bars before it fall into it and
			// the two after it rise out, all strictly. Example, oldest to newest: -3, -4, -5, -4,
			// -2 gives a long setup on the -2 bar. A repeated value such as -4, -4 breaks the
			// chain.
			LongSetup[index] =  OsMA[index] > OsMA[index + 1] && OsMA[index + 1] > OsMA[index + 2] && OsMA[index + 2] < OsMA[index + 3] && OsMA[index + 3] < OsMA[index + 4];
			// Peak mirror of the long test, likewise confirmed two bars after the high point.
			ShortSetup[index] =  OsMA[index] < OsMA[index + 1] && OsMA[index + 1] < OsMA[index + 2] && OsMA[index + 2] > OsMA[index + 3] && OsMA[index + 3] > OsMA[index + 4];
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			SetBuySellTriggers(index);
		}
	}
}
