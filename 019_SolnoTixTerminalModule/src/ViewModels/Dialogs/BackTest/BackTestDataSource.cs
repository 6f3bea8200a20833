/*
 * Runs a trading algorithm over a fixed set of bars and turns its signals into a simulated trade
 * list, an equity curve and metrics. Build creates the algorithm from the adapter's type name and
 * settings and wraps it in a TradingSystemAdapter. It then has the algorithm calculate every bar
 * index from the highest down, updating the nested Utility after each index so the algorithm can
 * read open buy and sell counts. ComputeTrades builds one SimulatedTrade per price bar in reversed
 * order, prices each action and adds profit and loss onto the starting cash. State lives in
 * fields, so each Build overwrites the previous run's trades, adapter and totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Helpers;
using SolnoTix.Interfaces;

using SolnoTix.Algo;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public sealed class BackTestDataSource : IBackTestDataSource
    {
        private ApiMarketInformationDTO _market;
        /// <summary>
        /// Stays empty until ComputeTrades fills it, and is set back to empty when there are no
        /// bars.
        /// </summary>
        private SimulatedTrade[] _trades = ArrayUtility<SimulatedTrade>.Empty;
        private decimal _startingCash;
        private decimal _endingCash;
        private MetricsCollection _metrics;

        /// <summary>
        /// One instance serves every Build; Initialize resets its counters at the start of each
        /// run, so counts from an earlier run do not carry into the next.
        /// </summary>
        private readonly Utility _utility = new Utility();

        /// <summary>
        /// Set by Build; holds the algorithm and the Amount that scales each price move into profit
        /// or loss.
        /// </summary>
        public TradingSystemAdapter Adapter { get; private set; }

        public BackTestResult Build(
            ApiMarketInformationDTO market, 
            IDataBar[] bars, 
            IAlgorithmAdapter adapter,
            IDictionary<string, object> settings, 
            decimal amount, 
            decimal startingCash = 10000)
        {
            _startingCash = startingCash;

            _market = market;
            _utility.Initialize(market);

            var series = new SeriesManager { Bars = bars };
            // The same Utility instance goes into both utility arguments, so what the algorithm
            // asks of them comes from the object CalculateAdapter keeps updated.
            IAlgorithm algorithm = new AlgorithmFactory(series, null, AllUtility.Create(series, _utility, _utility)).Create(adapter.TypeName, settings);
            algorithm.Initialize();

            Adapter = new TradingSystemAdapter(Guid.NewGuid(), algorithm, null) { Amount = amount };
            
            // Must run before ComputeTrades, which builds its trades from Adapter.Trades once they
            // have been calculated.
            CalculateAdapter(bars.Length);
            
            // The cast gives null for algorithms that are always in the market; ComputeTrades uses
            // that null to choose which actions end a position.
            ComputeTrades(bars, algorithm as INotAlwaysInTheMarket);
            _metrics = new MetricsCollection(_trades, _startingCash, _market);

            return new BackTestResult(_startingCash, _endingCash, _trades, _metrics);
        }

        private void ComputeTrades(IDataBar[] bars, INotAlwaysInTheMarket notAlwaysInTheMarket)
        {
            // With no bars the run ends flat, with ending cash equal to starting cash.
            if (bars.IsEmpty())
            {
                _trades = ArrayUtility<SimulatedTrade>.Empty;
                _endingCash = _startingCash;
            }
            else
            {
                var ta = Adapter;
                // Each PriceBar gets a trade tagged with its position among the price bars;
                // reversing puts the trade for the last bar of the array first.
                var tradesToWork = bars.OfType<PriceBar>()
                    .Select((e, i) => new SimulatedTrade(e, ta.Trades, notAlwaysInTheMarket, i))
                    .ToArray();
                _trades = Enumerable.Reverse(tradesToWork).ToArray();
                // Equity is seeded on the first trade only; the second loop carries it forward.
                _trades[0].EquityCurve = _startingCash;

                for (var index = 0; index < _trades.Length; index++)
                {
                    var tt = _trades[index];
                    // A trade without an action takes the previous trade's price, so each price
                    // holds the most recent action's price and the loop below measures moves
                    // between consecutive actions; the first trade keeps the price it was built
                    // with.
                    if (tt.TradeActions == TradeActions.None)
                    {
                        if (index > 0)
                        {
                            tt.Price = _trades[index - 1].Price;
                        }
                    }
                    else
                    {
                        // An action fills at the open of the next bar, one position lower in the
                        // array; the final trade has no next bar and uses its own close. With 5
                        // bars, trade 0 uses bars[3].Open and trade 4 uses bars[0].Close.
                        tt.Price = index + 1 < bars.Length ?
                            ((PriceBar)bars[bars.Length - index - 2]).Open : 
                            ((PriceBar)bars[bars.Length - index - 1]).Close;
                    }
                }

                for (var i = 1; i < _trades.Length; i++)
                {
                    var myPreviousDay = _trades[i - 1];
                    var myCurrent = _trades[i];
                    // Nothing is booked when the earlier price is not positive or the price has
                    // not moved.
                    if (myPreviousDay.Price > decimal.Zero && myPreviousDay.Price != myCurrent.Price)
                    {
                        if (!myCurrent.TradeActions.IsNone())
                        {
                            // As in the workbook of the same back test: a long ends where an open
                            // sell reverses it (always in the market) or a close buy exits it, and
                            // gains the rise; a short ends on an open buy or a close sell.
                            if (myCurrent.TradeActions.IsSet(notAlwaysInTheMarket == null ? 
                                TradeActions.OpenSell : TradeActions.CloseBuy))
                            {
                                myCurrent.MadeLost = ConvertPrice(myCurrent.Price - myPreviousDay.Price);
                            }
                            else if (myCurrent.TradeActions.IsSet(notAlwaysInTheMarket == null ? 
                                TradeActions.OpenBuy : TradeActions.CloseSell))
                            {
                                myCurrent.MadeLost = ConvertPrice(myPreviousDay.Price - myCurrent.Price);
                            }
                        }
                    }

                    if (myCurrent.MadeLost != null)
                    {
                        // With previous equity 10000, MadeLost 2 and Amount 5, Pnl is 10 and
                        // equity 10010; trades without a MadeLost value carry the previous equity
                        // unchanged.
                        var madeLost = myCurrent.MadeLost.Value * ta.Amount;
                        myCurrent.Pnl = madeLost;
                        myCurrent.EquityCurve = myPreviousDay.EquityCurve + madeLost;
                    }
                    else
                    {
                        myCurrent.EquityCurve = myPreviousDay.EquityCurve;
                    }
                }

                // Ending cash is the equity after the last trade.
                _endingCash = _trades.Last().EquityCurve;
            }
        }

        /// <summary>
        /// Leaves a price difference unchanged when BetPer is missing or 1 and divides it by BetPer
        /// otherwise; a move of 6 with BetPer 3 becomes 2.
        /// </summary>
        private decimal ConvertPrice(decimal price)
        {
            const int divideToPipsIn = 1;
            return _market.BetPer == null || _market.BetPer == divideToPipsIn ? price : price / _market.BetPer.Value;
        }

        private void CalculateAdapter(int barsCount)
        {
            // Walks from the highest bar index down past zero to minus BarsForward; 100 bars with
            // BarsForward 2 calculate indexes 99 to -2. Counts are updated right after each index,
            // so every later Calculate sees the signals of all indexes already processed.
            for (var i = barsCount - 1; i >= -Adapter.BarsForward; i--)
            {
                Adapter.Algorithm.Calculate(i);
                _utility.UpdateTradings(Adapter.Trades, i);
            }
        }

        /// <summary>
        /// Gives the algorithm symbol precision and running counts of open buy and sell positions,
        /// built up from the trade signals that fire at each calculated index.
        /// </summary>
        private class Utility : ITradingUtility, ITradingInfoUtility
        {
            private IMarket _market;
            private int _sellCount;
            private int _buyCount;

            public void Initialize(IMarket market)
            {
                _market = market;
                _sellCount = 0;
                _buyCount = 0;
            }

            /// <summary>
            /// Falls back to 0 digits when no market has been set.
            /// </summary>
            int ITradingInfoUtility.SymbolDigits() => _market?.PriceDecimalPlaces ?? 0;

            decimal ITradingInfoUtility.SymbolPoint() => PipsHelper.ToPipSize(_market.PriceDecimalPlaces);

            public void UpdateTradings(ITrading[] trades, int index)
            {
                foreach (var ttd in trades)
                {
                    if (ttd.Series[index])
                    {
                        // An open signal adds one and a close subtracts one on the matching side;
                        // an open buy and a close sell at the same index raise the buy count by
                        // one and lower the sell count by one. Trades whose series flag is false
                        // at the index change nothing.
                        _buyCount = _buyCount + Convert.ToInt32(ttd.IsBuy && ttd.IsOpen) - Convert.ToInt32(ttd.IsBuy && !ttd.IsOpen);
                        _sellCount = _sellCount + Convert.ToInt32(!ttd.IsBuy && ttd.IsOpen) - Convert.ToInt32(!ttd.IsBuy && !ttd.IsOpen);
                    }
                }
            }

            public int GetSellPositionCount() => _sellCount;

            public int GetBuyPositionCount() => _buyCount;
        }
    }
}
