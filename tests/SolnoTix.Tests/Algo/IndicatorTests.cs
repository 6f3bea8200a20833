using System;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Data.TradingSystems;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Implementations;
using Xunit;

namespace SolnoTix.Tests.Algo
{
    /// <summary>
    /// Indicators and trading systems of 008 run as the chart runner runs them: 018's SeriesManager
    /// and AlgorithmFactory with the real AllUtility, every bar calculated from the oldest (highest
    /// index) to the newest (index 0).
    /// </summary>
    public class IndicatorTests
    {
        private readonly SeriesManager _series = new SeriesManager();

        /// <summary>
        /// Builds the algorithm as AlgorithmRunnerBase does (null market gives 2 digits), then lets
        /// <paramref name="setup"/> change parameters before Initialize.
        /// </summary>
        private T Run<T>(double[] closesOldestFirst, Action<T> setup) where T : IAlgorithm
        {
            _series.Bars = Enumerable.Reverse(closesOldestFirst)
                .Select(c => (IDataBar)new PriceBar { Open = (decimal)c, High = (decimal)c, Low = (decimal)c, Close = (decimal)c })
                .ToList();
            var utility = AllUtility.Create(_series, new NullMarketUtility(), new NullTradingUtility());
            var algo = (T)new AlgorithmFactory(_series, null, utility).Create(typeof(T));
            setup(algo);
            algo.Initialize();
            for (var i = _series.Bars.Count - 1; i >= 0; i--)
                algo.Calculate(i);
            return algo;
        }

        [Fact]
        public void RsiSmoothsGainsAndLossesTheWilderWay()
        {
            // Changes (newest first): -1, +1.5, -0.5, +1, and 0 for the first bar. Wilder over 2
            // bars is an EMA over 3 (alpha 1/2) seeded by the SMA of the three oldest: gains
            // 1/3, 11/12, 11/24; losses 1/6, 1/12, 13/24.
            var rsi = Run<RelativeStrengthIndexIndicator>(new[] { 10, 11, 10.5, 12, 11 }, a => a.Tpr = 2);

            Assert.Equal(100 * 11 / 24.0, rsi.RsIndex[0], 9);
            Assert.Equal(100 - 100 / 12.0, rsi.RsIndex[1], 9);
            Assert.Equal(100 - 100 / 3.0, rsi.RsIndex[2], 9);
            Assert.True(double.IsNaN(rsi.RsIndex[3]));
        }

        [Fact]
        public void ExponentialAverageStartsFromTheSimpleAverageOfTheFirstPeriod()
        {
            // With exactly Period bars the newest one is the seed: the SMA (1 + 2 + 6) / 3.
            var ema = Run<MovingAverageExponentialIndicator>(new double[] { 1, 2, 6 }, a => a.Period = 3);

            Assert.Equal(3, ema.Result[0], 9);
            Assert.True(double.IsNaN(ema.Result[1]));
        }

        [Fact]
        public void MovingAveragesCrossGivesLongThenShortSignal()
        {
            // Fast = close, slow = SMA of 2: fast - slow is -0.5, -0.5, +0.5, +0.5, -0.5, -0.5
            // from the second bar on, so the long cross is on the fourth bar (index 3) and the short
            // one on the sixth (index 1).
            var system = Run<MovingAveragesCrossSystem>(new double[] { 3, 2, 1, 2, 3, 2, 1 }, s =>
            {
                s.FastPeriod = 1;
                s.FastMAType = MovingAverageType.Simple;
                s.SlowPeriod = 2;
                s.SlowMAType = MovingAverageType.Simple;
            });

            Assert.Equal(new[] { 3 }, Enumerable.Range(0, 7).Where(i => system.LongSignal[i]));
            Assert.Equal(new[] { 1 }, Enumerable.Range(0, 7).Where(i => system.ShortSignal[i]));
            Assert.True(system.OpenBuy[3] && system.OpenSell[1]);
            Assert.False(system.CloseBuy[1] || system.CloseSell[3]);
        }

        [Fact]
        public void CrossLooksPastEqualBarsAndStopsAtMissingData()
        {
            var utility = AllUtility.Create(_series, new NullMarketUtility(), new NullTradingUtility());
            var touchThenRise = new IndicatorDataSeries(new[] { 2.0, 1, 0 });
            var level = new IndicatorDataSeries(new[] { 1.0, 1, 1 });
            var noHistory = new IndicatorDataSeries(new[] { 2.0, 1, double.NaN });

            Assert.True(utility.Cross(touchThenRise, level, 0));
            Assert.False(utility.Cross(noHistory, level, 0));
            Assert.False(utility.Cross(level, touchThenRise, 0));
        }

        [Fact]
        public void RaviIsAPercentageOfTheLongAverage()
        {
            // Short average 102 (the last close), long average 100: a 2 % gap.
            var ravi = Run<ChandesRangeActionVerificationIndexIndicator>(new double[] { 98, 102 }, a =>
            {
                a.ShortPeriod = 1;
                a.LongPeriod = 2;
            });

            Assert.Equal(2, ravi.RAVI[0], 9);
        }

        [Fact]
        public void FisherTransformCountsAFlatRangeAsMidRange()
        {
            // Windows of 2: flat at the second and third bars, then 10..11 with the price at the
            // top: val1 = 0.66 * 0.5.
            var fisher = Run<EhlersFisherTransformIndicator>(new double[] { 10, 10, 10, 11 }, a => a.Period = 2);

            Assert.Equal(0, fisher.Fisher[1], 9);
            Assert.Equal(0.5 * Math.Log(1.33 / 0.67), fisher.Fisher[0], 9);
            Assert.Equal(0, fisher.SignalLine[0], 9);
        }

        [Fact]
        public void PolarizedFractalEfficiencyOfAStraightRiseIs100()
        {
            // Closes rise by 1 a bar: over 3 bars the straight line sqrt(3^2 + 3^2) equals the
            // path 3 * sqrt(1^2 + 1^2), so the efficiency is 100 on every bar.
            var pfe = Run<PolarizedFractalEfficiencyIndicator>(Enumerable.Range(1, 8).Select(c => (double)c).ToArray(), a =>
            {
                a.Price = DataSeriesType.Close;
                a.Length = 3;
                a.Smooth = 2;
            });

            Assert.Equal(100, pfe.Pfe[0], 9);
        }

        [Fact]
        public void RSquaredOfNewBarsOnAFullChartMatchesAFreshCalculation()
        {
            // Two new bars arrive on a full chart: the bar tracker drops the oldest bar, so the
            // count stays 10, and AlgorithmRunnerBase.Recalculate shifts the series by one and
            // calculates the two newest indexes. The result must be what a fresh run over the
            // same bars gives.
            var closes = new double[] { 1, 3, 2, 5, 4, 6, 8, 7, 9, 12, 10, 11 };
            var live = Run<RSquaredIndicator>(closes.Take(10).ToArray(), a => a.Periods = 3);
            foreach (var close in closes.Skip(10))
            {
                var bars = _series.Bars.ToList();
                bars.Insert(0, new PriceBar { Open = (decimal)close, High = (decimal)close, Low = (decimal)close, Close = (decimal)close });
                bars.RemoveAt(bars.Count - 1);
                _series.Bars = bars;
                _series.ShiftActiveSeries(1);
                live.Calculate(1);
                live.Calculate(0);
            }
            double live0 = live.R2[0], live1 = live.R2[1];

            var fresh = Run<RSquaredIndicator>(closes.Skip(2).ToArray(), a => a.Periods = 3);

            Assert.Equal(fresh.R2[0], live0, 9);
            Assert.Equal(fresh.R2[1], live1, 9);
        }

        [Fact]
        public void AlwaysInTheMarketDropsRepeatedSameSideSignals()
        {
            // %R over 2 bars of these closes is 0 after a rise and -100 after a fall, so it crosses
            // above -20 on the fourth and sixth bars (index 2 and 0); at -100 nothing crosses
            // below the short level. Always in the market keeps only the first long.
            var closes = new double[] { 1, 2, 1, 2, 1, 2 };
            Action<WilliamsPercentRangeCrossSystem> levels = s => { s.Period = 2; s.RLL = -20; s.RSL = -100; };

            var always = Run(closes, levels);
            var all = Run<WilliamsPercentRangeCrossSystem>(closes, s => { levels(s); s.SDS = SignalMethod.AlertForAll; });

            Assert.Equal(SignalMethod.AlwaysInTheMarket, always.SDS);
            Assert.Equal(new[] { 2 }, Enumerable.Range(0, 6).Where(i => always.LongSignal[i]));
            Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 6).Where(i => all.LongSignal[i]));
        }

        [Fact]
        public void GatorLowerHistogramIsTheTeethToLipDistance()
        {
            var closes = Enumerable.Range(0, 40).Select(i => 100.0 + i + 3 * (i % 4)).ToArray();
            var gator = Run<ChaosGatorOscillatorIndicator>(closes, a => { });

            Assert.False(double.IsNaN(gator.Teeth[0]) || double.IsNaN(gator.Lip[0]));
            Assert.Equal(-Math.Abs(gator.Teeth[0] - gator.Lip[0]), gator.GatorDownGreen[0], 9);
        }

        [Fact]
        public void HistoricalVolatilityUsesNaturalLogReturns()
        {
            // Log returns +0.1 and -0.1: their deviation is 0.1, times sqrt(1) * 1.
            var hv = Run<HistoricalVolatilityIndicator>(new[] { 100, 100 * Math.Exp(0.1), 100 }, a =>
            {
                a.Period = 2;
                a.StandardDeviations = 1;
                a.BarHistory = 1;
            });

            Assert.Equal(0.1, hv.Result[0], 9);
        }

        [Fact]
        public void RainbowOscillatorMeasuresPriceAgainstTheMeanOfTheTenAverages()
        {
            // Closes 1..12: the ten recursive 2-bar averages at the newest bar run from 11.5 down
            // to 7 (mean 9.25); over 5 bars the price range is 12 - 8 = 4. Oscillator
            // 100 * (12 - 9.25) / 4 = 68.75; bands 100 * (11.5 - 7) / 4 = 112.5 above and below 0.
            var rbo = Run<RainbowOscillatorIndicator>(Enumerable.Range(1, 12).Select(c => (double)c).ToArray(), a =>
            {
                a.Prc = DataSeriesType.Close;
                a.Periods = 2;
                a.Mat = MovingAverageType.Simple;
                a.RecPeriods = 2;
                a.RecMat = MovingAverageType.Simple;
                a.Rbop = 5;
            });

            Assert.Equal(68.75, rbo.RboSc[0], 9);
            Assert.Equal(112.5, rbo.RbUpperBand[0], 9);
            Assert.Equal(-112.5, rbo.RbLowerBand[0], 9);
        }

        [Fact]
        public void FlatRangeGivesANumberNotNaN()
        {
            // Full stochastic, K 2: the two newest windows are flat (4, 4), so raw %K is 50 there
            // and 100 on the bar before; slowing and %D are simple averages over 2.
            var stoch = Run<StochasticOscillatorFullIndicator>(new double[] { 1, 2, 3, 4, 4, 4 }, a =>
            {
                a.K = 2;
                a.Sl = 2;
                a.MtK = MovingAverageType.Simple;
                a.D = 2;
                a.Mt = MovingAverageType.Simple;
            });

            Assert.Equal(50, stoch.StdK[0], 9);
            Assert.Equal(75, stoch.StdK[1], 9);
            Assert.Equal(62.5, stoch.StdD[0], 9);

            // Schaff trend cycle on an unchanged price: the MACD-like line is 0 on every bar, so
            // its range is flat and the cycle stays at 0.
            var stc = Run<SchaffTrendCycleIndicator>(Enumerable.Repeat(100.0, 20).ToArray(), a =>
            {
                a.Price = DataSeriesType.Close;
                a.Sh = 2;
                a.Lg = 4;
                a.Cycle = 4;
            });

            Assert.Equal(0, stc.StCycle[0], 9);
        }

        [Fact]
        public void DojiNeitherStartsNorEndsACandleRun()
        {
            // Bull, bear, doji, bull (oldest first): with one candle required the long setup is on
            // the last bull bar (index 0), not on the doji (index 1); the short one is on the bear.
            var system = RunBars<BullBearJapaneseCandlesticksReversalSystem>(new[]
            {
                Bar(1, 2), Bar(2, 1), Bar(1, 1), Bar(1, 2)
            }, s => { });

            Assert.Equal(new[] { 0 }, Enumerable.Range(0, 4).Where(i => system.LongSetup[i]));
            Assert.Equal(new[] { 2 }, Enumerable.Range(0, 4).Where(i => system.ShortSetup[i]));
        }

        private static IDataBar Bar(double open, double close)
        {
            return new PriceBar
            {
                Open = (decimal)open, Close = (decimal)close,
                High = (decimal)Math.Max(open, close), Low = (decimal)Math.Min(open, close)
            };
        }

        /// <summary>
        /// <see cref="Run{T}"/> over whole bars, oldest first.
        /// </summary>
        private T RunBars<T>(IDataBar[] barsOldestFirst, Action<T> setup) where T : IAlgorithm
        {
            _series.Bars = Enumerable.Reverse(barsOldestFirst).ToList();
            var utility = AllUtility.Create(_series, new NullMarketUtility(), new NullTradingUtility());
            var algo = (T)new AlgorithmFactory(_series, null, utility).Create(typeof(T));
            setup(algo);
            algo.Initialize();
            for (var i = _series.Bars.Count - 1; i >= 0; i--)
                algo.Calculate(i);
            return algo;
        }

        [Fact]
        public void SlopeBreakoutHoldsWhenTheLiveBarIsCalculatedAgain()
        {
            // LRS, the slope over 3 closes in percent of the close, falls from -20 to -50 and -75,
            // then jumps to 31.25 on the newest bar, above the highest LRS of the 3 bars before it
            // (-20). A tick recalculates index 0 as the chart runner does; the band must still
            // leave out the bar itself.
            var system = Run<LinearRegressionSlopeHighLowBreakoutSystem>(new double[] { 10, 9, 7, 6, 5, 3, 2, 8 }, s =>
            {
                s.RegPeriods = 3;
                s.LBP = 3;
            });
            Assert.True(system.LongSignal[0]);
            var band = system.LRSHHV[0];
            Assert.Equal(-20, band, 9);

            system.Calculate(0);

            Assert.Equal(band, system.LRSHHV[0]);
            Assert.True(system.LongSignal[0]);
        }
    }
}
