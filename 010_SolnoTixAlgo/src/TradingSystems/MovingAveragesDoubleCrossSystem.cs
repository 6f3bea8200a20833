/*
 * Computes three moving averages on each bar and turns their ordering into long and short entry
 * and exit signals, then into open and close orders. OnInitialize builds the price inputs and a
 * constant 0.5 series once. OnCalculate then fills the MA outputs, finds the bar where the close
 * and all three averages line up, and gates entries and exits on two alert flags kept from the
 * previous call. The paired validator attribute checks the three period parameters and reports
 * every rule that is broken.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
	[MovingAveragesDoubleCrossSystemValidator]
	[TradingSystem("Moving Averages Double Cross System",
		"{D1673F02-1DEA-4D57-AE62-4AFF1CD0C004}",
		Format = "Moving Averages Double Cross System\r\nShort MA (%ShortPeriod%,%ShortPriceType%,%ShortMAType%) = %ShortMA%\r\nMedium MA (%MediumPeriod%,%MediumPriceType%,%MediumMAType%) = %MediumMA%\r\nLong MA (%LongPeriod%,%LongPriceType%,%LongMAType%) = %LongMA%",
		IsOverlay = true,
		Description = "\r\n" +
			"Overview\r\n" +
			"\r\n" +
			"This trading system uses 3 moving averages: short, medium, and long, to generate signals for potential trading opportunities.\r\n" +
			"\r\n" +
			"Long Entry = Triggers on each initial bar when the Close price is greater than Short MA AND Short MA is greater than Medium MA AND Medium MA is greater than Long MA\r\n" +
			"\r\n" +
			"Long Exit = Short MA crosses below Medium MA\r\n" +
			"\r\n" +
			"Short Entry = Triggers on each initial bar when the Close price is less than Short MA AND Short MA is less than Medium MA AND Medium MA is less than Long MA\r\n" +
			"\r\n" +
			"Short Exit = Short MA crosses above the Medium MA\r\n" +
			"\r\n")]
	public class MovingAveragesDoubleCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
	{
		/// <summary>
		/// _shortPrices, _mediumPrices and _longPrices come from each MA's own price parameter, so
		/// each average can read a different price field.
		/// </summary>
		private IDataSeries _shortPrices;

		private IDataSeries _mediumPrices;

		private IDataSeries _longPrices;

		/// <summary>
		/// Close prices, compared against the short MA in both the long and the short condition.
		/// </summary>
		private IDataSeries _c;

		/// <summary>
		/// Constant 0.5 line that sits between the two digit states of LongCond and ShortCond, so a
		/// crossing of it marks a change of state rather than every bar the state holds.
		/// </summary>
		private IDataSeries _series05;

		/// <summary>
		/// True while a long signal is active and not yet exited; it is carried from one
		/// OnCalculate call to the next and read before it is updated.
		/// </summary>
		private bool LongTradeAlert;

		/// <summary>
		/// Same role as LongTradeAlert for short signals; each side's entry also checks the other
		/// side's flag.
		/// </summary>
		private bool ShortTradeAlert;

		[Parameter("Short MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType ShortPriceType { get; set; }

		[Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
		public int ShortPeriod { get; set; }

		[Parameter("Short MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType ShortMAType { get; set; }

		[Parameter("Medium MA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
		public int MediumPeriod { get; set; }

		[Parameter("Medium MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType MediumPriceType { get; set; }

		[Parameter("Medium MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType MediumMAType { get; set; }

		[Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
		public int LongPeriod { get; set; }

		[Parameter("Long MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType LongPriceType { get; set; }

		[Parameter("Long MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType LongMAType { get; set; }

		[Output("Short Moving Average", 
			Style = LineStyle.Solid,
			Thickness = 2,
			Color = OutputColor.Blue
			)]
		public IIndicatorDataSeries ShortMA { get; set; }

		[Output("Medium Moving Average", 
			Style = LineStyle.Solid,
			Thickness = 2,
			Color = OutputColor.Red
			)]
		public IIndicatorDataSeries MediumMA { get; set; }

		[Output("Long Moving Average", 
			Style = LineStyle.Solid,
			Thickness = 2,
			Color = OutputColor.Aqua
			)]
		public IIndicatorDataSeries LongMA { get; set; }

		[Trigger("Long Exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
		[Alert("Long exit signal detected!", "others")]
		public ITriggerDataSeries LongExitSignal { get; set; }

		[Trigger("Short Exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
		[Alert("Short exit signal detected!", "others")]
		public ITriggerDataSeries ShortExitSignal { get; set; }

		/// <summary>
		/// Digit form of the long condition (close &gt; short &gt; medium &gt; long), stored per
		/// bar so Cross can compare it against _series05.
		/// </summary>
		public IIndicatorDataSeries LongCond { get; set; }

		public IIndicatorDataSeries ShortCond { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_shortPrices = CreateSeries(ShortPriceType);
			_mediumPrices = CreateSeries(MediumPriceType);
			_longPrices = CreateSeries(LongPriceType);
			_c = CreateSeries(DataSeriesType.Close);
			_series05 = CreateConstantSeries(0.5);
		}
		protected override void OnCalculate(int index)
		{
			// Each average is computed for this bar only, from its own prices, period and MA type,
			// and the comparisons below use these fresh values.
			ShortMA[index] = All.Mov(index, _shortPrices, ShortPeriod, ShortMAType);
			MediumMA[index] = All.Mov(index, _mediumPrices, MediumPeriod, MediumMAType);
			LongMA[index] = All.Mov(index, _longPrices, LongPeriod, LongMAType);
			bool c = _c[index] > ShortMA[index];
			bool s = ShortMA[index] > MediumMA[index];
			bool m = MediumMA[index] > LongMA[index];
			// Example: close 105, short 104, medium 102, long 100 passes all three tests, so
			// LongCond is set from true; if any two values are equal, that strict test fails and
			// the condition is false.
			LongCond[index] = (c && s && m).ToDigit();
			// il marks the crossing of LongCond against 0.5, which the attribute description calls
			// the initial bar of the condition, so a run of qualifying bars gives one entry
			// candidate.
			bool il = All.Cross(LongCond, _series05, index);
			// lm crosses MediumMA against ShortMA and ms does the reverse; per the description, lm
			// is the short MA falling below the medium MA (long exit) and ms the short MA rising
			// above it (short exit).
			bool lm = All.Cross(MediumMA, ShortMA, index);
			bool sc = _c[index] < ShortMA[index];
			bool ss = ShortMA[index] < MediumMA[index];
			bool sm = MediumMA[index] < LongMA[index];
			ShortCond[index] = (sc && ss && sm).ToDigit();
			bool ish = All.Cross(ShortCond, _series05, index);
			bool ms = All.Cross(ShortMA, MediumMA, index);
			// A long entry needs il and no active long alert; the first term also needs no active
			// short alert, while the second lets an entry through during an active short if ms
			// fires on the same bar. Both flags still hold their values from the previous call
			// here.
			LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && ((il != false))) || (!LongTradeAlert && ms && ((il != false)));
			// Exits fire only while their own side's alert is active, so a cross with no open
			// signal is ignored.
			LongExitSignal[index] = LongTradeAlert && (lm != false);
			ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ((ish != false))) || (!ShortTradeAlert && lm && ((ish != false)));
			ShortExitSignal[index] = ShortTradeAlert && (ms != false);
			// The flags are updated only after all four signals are set, so this bar's signals see
			// the previous state; moving these lines up would check a bar's entry against its own
			// result.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);
			// Orders are gated on the live position count: a buy opens only with no buy positions
			// and closes only when at least one exists, and the sell side works the same way.
			OpenBuy[index] = (Trading.GetBuyPositionCount() == 0) && (LongSignal[index]);
			CloseBuy[index] = (Trading.GetBuyPositionCount() > 0) && (LongExitSignal[index]);
			OpenSell[index] = (Trading.GetSellPositionCount() == 0) && (ShortSignal[index]);
			CloseSell[index] = (Trading.GetSellPositionCount() > 0) && (ShortExitSignal[index]);
		}
	}

	/// <summary>
	/// Checks the three MA periods of MovingAveragesDoubleCrossSystem and adds one error per broken
	/// rule, without stopping at the first.
	/// </summary>
	public class MovingAveragesDoubleCrossSystemValidatorAttribute : ValidatorAttribute
	{
		private static readonly string ShortPeriodPropertyName;

		private static readonly string MediumPeriodPropertyName;

		private static readonly string LongPeriodPropertyName;

		/// <summary>
		/// Zero periods are reported first, then the strict order short &lt; medium &lt; long.
		/// Example: 5, 5, 20 gives one error (short &gt;= medium), and 20, 10, 5 gives all three
		/// ordering errors. The lower bound of 1 is declared separately on the Parameter
		/// attributes.
		/// </summary>
		protected override void OnValidate()
		{
			var shortPeriod = Get<int>(ShortPeriodPropertyName);
			var mediumPeriod = Get<int>(MediumPeriodPropertyName);
			var longPeriod = Get<int>(LongPeriodPropertyName);

			if (shortPeriod == 0)
			{
				AddError("Input Error: 'Short MA Periods' cannot equal zero!");
			}

			if (mediumPeriod == 0)
			{
				AddError("Input Error: 'Medium MA Periods' cannot equal zero!");
			}

			if (longPeriod == 0)
			{
				AddError("Input Error: 'Long MA Periods' cannot equal zero!");
			}
			if (shortPeriod >= mediumPeriod)
			{
				AddError("InputError: 'Short MA Periods' cannot be greater than or equal to 'Medium MA Periods'!");
			}
			if (shortPeriod >= longPeriod)
			{
				AddError("InputError: 'Short MA Periods' cannot be greater than or equal to 'Long MA Periods'!'");
			}
			if ( mediumPeriod >= longPeriod)
			{
				AddError("InputError: 'Medium MA Periods' cannot be greater than or equal to 'Long MA Periods'!'");
			}
		}
		/// <summary>
		/// Resolves the property names once through expressions on the system's properties, so the
		/// names passed to Get follow any rename of those properties.
		/// </summary>
		static MovingAveragesDoubleCrossSystemValidatorAttribute()
		{
			ShortPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>((p) => p.ShortPeriod);
			MediumPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>((p) => p.MediumPeriod);
			LongPeriodPropertyName = For<MovingAveragesDoubleCrossSystem>((p) => p.LongPeriod);
		}
	}
}
