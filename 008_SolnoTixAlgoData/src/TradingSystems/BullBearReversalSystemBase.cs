using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    ///     This is the base trading system for the Heikin-Ashi reversal systems.
    ///     A "Buy" setup is generated on a bullish candle when the number of bullish candles since
    ///     the last bearish candle equals the required number of bullish Heikin-Ashi candles.
    ///     A "Sell" setup is generated on a bearish candle when the number of bearish candles since
    ///     the last bullish candle equals the required number of bearish Heikin-Ashi candles.
    ///     A doji (close equal to open) neither counts nor ends a run.
    /// </summary>
    /// <seealso cref="SolnoTix.Algo.Data.TradingSystems.ExtendedTradingSystem" />
    /// <seealso cref="IxneDor.Algo.Interfaces.ITriggerDataSeriesProvider" />
    public class BullBearReversalSystemBase : ExtendedTradingSystem
    {
        /// <summary>
        /// C and O must be assigned by a derived class before OnCalculate runs; the setup
        /// expressions read them on every bar with no null check.
        /// </summary>
        protected IDataSeries C;
        protected IDataSeries O;

        #region Parameters

        [Parameter("# of Bull H.A. Candles Required for Reversal", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int NumBullHaCandles { get; set; }

        [Parameter("# of Bear H.A. Candles Required for Reversal", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int NumBearHaCandles { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        #endregion Parameters

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnCalculate(int index)
        {
            // Long setup is true only on the bullish bar where the count of bullish candles since the
            // last bearish candle (close below open) equals NumBullHaCandles, so it fires once per
            // run rather than on every later bar.
            LongSetup[index] = C[index] > O[index] && CountRun(index, 1, NumBullHaCandles) == NumBullHaCandles;
            // Mirror of the long setup: counts bearish candles since the last bullish candle (close
            // above open) and compares with NumBearHaCandles.
            ShortSetup[index] = C[index] < O[index] && CountRun(index, -1, NumBearHaCandles) == NumBearHaCandles;
            // AlertForAll passes every setup through; otherwise SignalRemove filters the long setup
            // against the short setup, so the two modes can give different signals on the same
            // bar.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            // Must run after both signals are written for this bar, since the triggers are set
            // from them.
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
