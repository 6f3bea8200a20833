/*
 * Rebuilds a chart's algorithms for a back test and replays them over every chart bar. For each
 * adapter on the chart, BuildAdapters creates a fresh algorithm with the same type and parameters
 * and wraps it in a new adapter. It then recalculates that adapter immediately. The class passes
 * itself to the algorithm factory as both the trading utility and the indicator logger. As a
 * result, algorithms read the running buy and sell counts that UpdateTradings keeps after each
 * calculated index, and they report errors through this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using IxneDor.Logging;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.ViewModels.InstrumentChart;

// ReSharper disable once CheckNamespace
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public class BackTestDataSource : IReportDataSource, ITradingUtility, IIndicatorLogger
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Running totals shared by every adapter built here and never reset, so a later adapter
        /// starts from the counts left by earlier ones.
        /// </summary>
        private int _sellCount;

        private int _buyCount;

        public BackTestDataSource(ILogger logger, InstrumentChartViewModelBase chartViewModel)
        {
            _logger = logger;

            // ToArray drains the lazy iterator, so every algorithm is created, initialized and
            // recalculated here in the constructor.
            Adapters = BuildAdapters(chartViewModel).ToArray();
            Bars = chartViewModel.Bars;
        }

        public IAlgorithmAdapter[] Adapters { get; private set; }

        public IDataBar[] Bars { get; private set; }

        int ITradingUtility.GetSellPositionCount()
        {
            return _sellCount;
        }

        int ITradingUtility.GetBuyPositionCount()
        {
            return _buyCount;
        }

        void IIndicatorLogger.Error(string actionName, Exception ex)
        {
            // Only the exception text is logged, with a fixed prefix; actionName is not part of
            // the message.
            _logger.Error("Error during Excel Back Test: " + ex);
        }

        /// <summary>
        /// Indicator messages of every type are dropped; only errors reach the logger.
        /// </summary>
        void IIndicatorLogger.Write(MessageType type, string message)
        {
        }

        private IEnumerable<IAlgorithmAdapter> BuildAdapters(InstrumentChartViewModelBase chartViewModel)
        {
            var seriesFactory = new SeriesManager
                                {
                                    Bars = chartViewModel.Bars
                                };

            // Symbol digits and point come from the chart's market, as the chart's own runners get them.
            var tradingInfo = new TradingInfoUtilityService();
            tradingInfo.Initialize(chartViewModel.Market);

            var algorithmFactory = new AlgorithmFactory(seriesFactory,
                                                        this,
                                                        AllUtility.Create(seriesFactory, tradingInfo, this));

            foreach (var adapter in chartViewModel.Adapters)
            {
                // Parameters are keyed by PropertyName, and ToDictionary throws if two parameters
                // share one.
                var algorithm = algorithmFactory.Create(adapter.TypeName,
                                                        adapter.Parameters.ToDictionary(e => e.PropertyName,
                                                                                        e => e.Value));
                algorithm.Initialize();

                var newAdapter = CreateAdapter(adapter, algorithm);

                RecalculateAdapter(chartViewModel.Bars.Length, newAdapter as AlgorithmAdapter);

                yield return newAdapter;
            }
        }

        private static IAlgorithmAdapter CreateAdapter(IAlgorithmAdapter adapter, IAlgorithm algorithm)
        {
            // Any adapter that is not a trading system becomes an IndicatorAdapter with a fresh
            // id.
            if (!(adapter is ITradingSystemAdapter))
            {
                IAlgorithmAdapter basicAdapter = new IndicatorAdapter(Guid.NewGuid(), algorithm, null);

                return basicAdapter;
            }

            // Only Amount is copied from the source adapter, since its parameters already live in
            // the algorithm.
            var systemAdapter = new TradingSystemAdapter(Guid.NewGuid(), algorithm, null)
                                {
                                    Amount = ((ITradingSystemAdapter)adapter).Amount
                                };

            return systemAdapter;
        }

        private void RecalculateAdapter(int barsCount, AlgorithmAdapter newAdapter)
        {
            // The loop counts down from the last bar index and continues into negative indices for
            // BarsForward; for example, 100 bars with BarsForward 2 calculate indices 99 through
            // -2, which is 102 calls.
            for (var i = barsCount - 1; i >= -newAdapter.BarsForward; i--)
            {
                newAdapter.Algorithm.Calculate(i);

                // Counts are updated after each index, so the next Calculate already sees
                // positions opened or closed at this one.
                UpdateTradings(newAdapter as ITradingSystemAdapter, i);
            }
        }

        private void UpdateTradings(ITradingSystemAdapter adapter, int index)
        {
            // Indicator adapters arrive here as null from the cast and contribute no trades.
            if (adapter == null)
            {
                return;
            }

            foreach (var trading in adapter.Tradings)
            {
                // Only tradings whose series is set at this index count as a trade event.
                if (!trading.Series[index])
                {
                    continue;
                }

                // A buy opening adds 1 and a buy closing subtracts 1, while sells leave this
                // counter alone; for example, a buy with IsOpen false gives 0 - 1 = -1.
                _buyCount += Convert.ToInt32(trading.IsBuy && trading.IsOpen) - Convert.ToInt32(trading.IsBuy && !trading.IsOpen);
                _sellCount += Convert.ToInt32(!trading.IsBuy && trading.IsOpen) - Convert.ToInt32(!trading.IsBuy && !trading.IsOpen);
            }
        }
    }
}
