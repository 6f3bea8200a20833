using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	public class BullBearReversalSystemBase : ExtendedTradingSystem
	{
		/// <summary>
		/// Left null by this class; a subclass must assign both before OnCalculate runs.
		/// </summary>
		protected IDataSeries C, O;
		
		[Parameter("# of Bull H.A. Candles Required for Reversal", ParameterType.Integer, MinValue = 1, DefaultValue = 1)]
		public int NumBullHaCandles { get; set; }

		[Parameter("# of Bear H.A. Candles Required for Reversal", ParameterType.Integer, MinValue = 1, DefaultValue = 1)]
		public int NumBearHaCandles { get; set; }

		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }


		public ITriggerDataSeries LongSetup { get; set; }
		public ITriggerDataSeries ShortSetup { get; set; }
		
		
		protected override void OnCalculate(int index)
		{
			// Counts the bullish (bearish on the short side) bars since the last opposite bar, so a setup fires exactly when the run of
			// bullish bars reaches NumBullHaCandles and not again while it continues. A doji
			// neither starts nor breaks a run.
			LongSetup[index] = C[index] > O[index] && CountRun(index, 1, NumBullHaCandles) == NumBullHaCandles;
			ShortSetup[index] = C[index] < O[index] && CountRun(index, -1, NumBearHaCandles) == NumBearHaCandles;
			
			// AlertForAll passes every setup; otherwise SignalRemove keeps only signals that
			// alternate between long and short.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
			
			SetBuySellTriggers(index);
		}

		// Walks back to older bars (index + 1 on) counting bars of one colour, sign 1 bullish and -1
		// bearish, until a bar of the other colour; as BarsSince, no count (-1) without such a bar.
		private int CountRun(int index, int sign, int limit)
		{
			int n = 0, i = index;
			for (; i < C.Count && !(sign * (C[i] - O[i]) < 0) && n <= limit; i++)
				if (sign * (C[i] - O[i]) > 0) n++;
			return i < C.Count ? n : -1;
		}

    }
}
