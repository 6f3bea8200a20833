/*
 * Computes summary statistics for a list of simulated trades and exposes them as a fixed, ordered
 * sequence of `Metric` rows. Each row has an all-trades value plus short-only and long-only
 * values. The constructor first splits the trades by direction and by sign of PnL. It then builds
 * the count and sum metrics, and derives ratios and averages from those through `SafeDiv` and the
 * market's price rounding. Win and loss streaks come from `SequenceCount`. Enumerating the
 * collection yields the rows in the order they are listed in `_data`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using IxneDor;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class MetricsCollection : IEnumerable<Metric>
  {
    /// <summary>
    /// Used only to round averages to the market's price precision through `Round`.
    /// </summary>
    private readonly IMarket _market;
    /// <summary>
    /// Built once in the constructor; its element order is the order in which enumeration yields
    /// the metrics.
    /// </summary>
    private readonly Metric[] _data;
    

    /// <summary>
    /// `trades` is read in its given order, and that order matters for the streak counts. Trades
    /// whose `Pnl` is null fall into neither the winning nor the losing subsets, but they still
    /// count toward `CountOfTrades` when they carry an action.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public MetricsCollection(SimulatedTrade[] trades, decimal startingCash, IMarket market)
    {
      // Flips the most negative PnL into a positive magnitude for `LargestLosingTrade`, so a worst
      // loss of -30 is reported as 30.
      const int Sign = -1;
      _market = market;

      var shortTrades = trades.Where(e => e.TradeType == TradeType.Short).ToArray();
      var longTrades = trades.Where(e => e.TradeType == TradeType.Long).ToArray();
      // A `Pnl > 0` test is false for a null `Pnl`, so such trades land in neither the winning nor
      // the losing arrays.
      var winingTrades = trades.Where(e => e.Pnl > 0).ToArray();
      var shortWiningTrades = shortTrades.Where(e => e.Pnl > 0).ToArray();
      var longWiningTrades = longTrades.Where(e => e.Pnl > 0).ToArray();
      var losingTrades = trades.Where(e => e.Pnl < 0).ToArray();
      var shortLosingTrades = shortTrades.Where(e => e.Pnl < 0).ToArray();
      var longLosingTrades = longTrades.Where(e => e.Pnl < 0).ToArray();
      CiMath.GetMaximalDrawdown(trades.Select(e => e.EquityCurve).ToArray(), out var maximalDrawdown, out var maximalRelativeDrawdown);

      var netProfit = new Metric(TradeMetric.NetProfit, trades.Sum(e => e.Pnl), shortTrades.Sum(e => e.Pnl), longTrades.Sum(e => e.Pnl));
      // Counts only bars that carry at least one trade action, whereas the short and long subsets
      // are chosen by `TradeType`.
      var countOfTrade = new Metric(TradeMetric.CountOfTrades, trades.Count(e => e.TradeActions != TradeActions.None), shortTrades.Count(e => e.TradeActions != TradeActions.None), longTrades.Count(e => e.TradeActions != TradeActions.None));
      var grossProfit = new Metric(TradeMetric.GrossProfit, winingTrades.Sum(e => e.Pnl), shortWiningTrades.Sum(e => e.Pnl), longWiningTrades.Sum(e => e.Pnl));
      // Gross loss stays negative because it sums negative PnLs, so `AverageLosingTrade` below is
      // negative as well: losses of -30 and -10 give -40 / 2 = -20 before rounding.
      var grossLoss = new Metric(TradeMetric.GrossLoss, losingTrades.Sum(e => e.Pnl), shortLosingTrades.Sum(e => e.Pnl), longLosingTrades.Sum(e => e.Pnl));
      var countOfProfitableTrades = new Metric(TradeMetric.CountOfProfitableTrades, winingTrades.Length, shortWiningTrades.Length, longWiningTrades.Length);
      var countOfLosingTrades = new Metric(TradeMetric.CountOfLosingTrades, losingTrades.Length, shortLosingTrades.Length, longLosingTrades.Length);
      // Each result holds the longest winning streak in `First` and the longest losing streak in
      // `Second`, computed separately for all, short and long trades.
      var consecutiveWins = SequenceCount(trades);
      var shortConsecutiveWins = SequenceCount(shortTrades);
      var longConsecutiveWins = SequenceCount(longTrades);

      _data = new[]
      {
        netProfit,
        new Metric(TradeMetric.NetProfitPercentage, SafeDiv(netProfit.AllTrade, startingCash), SafeDiv(netProfit.ShortTrade, startingCash), SafeDiv(netProfit.LongTrade, startingCash)),
        grossProfit,
        grossLoss,
        new Metric(TradeMetric.ExpectedPayoff, Round(SafeDiv(netProfit.AllTrade, countOfTrade.AllTrade)), Round(SafeDiv(netProfit.ShortTrade, countOfTrade.ShortTrade)), Round(SafeDiv(netProfit.LongTrade, countOfTrade.LongTrade))),
        new Metric(TradeMetric.AbsoluteDrawdown, startingCash - trades.SafeMin(e => e.EquityCurve)),
        new Metric(TradeMetric.MaximalDrawdown, maximalDrawdown),
        new Metric(TradeMetric.RelativeDrawdown, maximalRelativeDrawdown),
        countOfTrade,
        countOfProfitableTrades,
        new Metric(TradeMetric.PercentageOfProfitableTrades, SafeDiv(countOfProfitableTrades.AllTrade, countOfTrade.AllTrade), SafeDiv(countOfProfitableTrades.ShortTrade, countOfTrade.ShortTrade), SafeDiv(countOfProfitableTrades.LongTrade, countOfTrade.LongTrade)),
        countOfLosingTrades,
        new Metric(TradeMetric.PercentageOfLosingTrades, SafeDiv(countOfLosingTrades.AllTrade, countOfTrade.AllTrade), SafeDiv(countOfLosingTrades.ShortTrade, countOfTrade.ShortTrade), SafeDiv(countOfLosingTrades.LongTrade, countOfTrade.LongTrade)),
        new Metric(TradeMetric.LargestProfitableTrade, winingTrades.Max(e => e.Pnl), shortWiningTrades.Max(e => e.Pnl), longWiningTrades.Max(e => e.Pnl)),
        new Metric(TradeMetric.AverageProfitableTrade, Round(SafeDiv(grossProfit.AllTrade, countOfProfitableTrades.AllTrade)), Round(SafeDiv(grossProfit.ShortTrade, countOfProfitableTrades.ShortTrade)), Round(SafeDiv(grossProfit.LongTrade, countOfProfitableTrades.LongTrade))),
        new Metric(TradeMetric.MaxNoConsecutiveWins, consecutiveWins.First, shortConsecutiveWins.First, longConsecutiveWins.First),
        new Metric(TradeMetric.LargestLosingTrade, losingTrades.Min(e => e.Pnl) * Sign, shortLosingTrades.Min(e => e.Pnl) * Sign, longLosingTrades.Min(e => e.Pnl) * Sign),
        new Metric(TradeMetric.AverageLosingTrade, Round(SafeDiv(grossLoss.AllTrade, countOfLosingTrades.AllTrade)), Round(SafeDiv(grossLoss.ShortTrade, countOfLosingTrades.ShortTrade)), Round(SafeDiv(grossLoss.LongTrade, countOfLosingTrades.LongTrade))),
        new Metric(TradeMetric.MaxNoConsecutiveLosses, consecutiveWins.Second, shortConsecutiveWins.Second, longConsecutiveWins.Second),
      };
    }

    private decimal? Round(decimal? value)
    {
      return _market.RoundPrice(value);
    }
    
    /// <summary>
    /// Returns null rather than throwing when either operand is missing or the divisor is zero, for
    /// example when there are no short trades. The null then shows as a blank cell.
    /// </summary>
    private static decimal? SafeDiv(decimal? value, decimal? total)
    {
      if (value.HasValue && total.HasValue && total.Value != 0)
        return value.Value / total.Value;
      return null;
    }

    /// <summary>
    /// Walks the trades once, keeping the length of the current streak in `counter` and its
    /// direction in `winning`. Whenever the direction flips, the finished streak is folded into its
    /// maximum. Example: PnLs +,+,-,0,-,+ give a win streak of 2, then a loss streak of 2 (the zero
    /// is skipped), then a final win of 1, so the result is (2, 2).
    /// </summary>
    private static IntPair SequenceCount(IEnumerable<SimulatedTrade> trades)
    {
      bool winning = false;
      int counter = 0;
      int maxLossesCounter = 0;
      int maxWinsCounter = 0;

      foreach (var trade in trades)
      {
        // A trade without a PnL is ignored and neither extends nor breaks the current streak.
        if (trade.Pnl.HasValue)
        {
          if (trade.Pnl == 0)
          {
            // no change in counter moved to next position
          }
          else if (trade.Pnl > 0)
          {
            if (winning)
              counter++;
            else
            {
              // On the very first win, `counter` is still 0, so this records nothing spurious.
              maxLossesCounter = Math.Max(maxLossesCounter, counter);
              counter = 1;
              winning = true;
            }
          }
          else if (trade.Pnl < 0)
          {
            if (winning)
            {
              // Closes the winning streak before a new losing streak of length 1 starts.
              maxWinsCounter = Math.Max(maxWinsCounter, counter);
              counter = 1;
              winning = false;
            }
            else
              counter++;
          }
        }
      }

      // The last streak never meets a flip inside the loop, so it is folded in here. `counter`
      // stays 0 only when no trade had a nonzero PnL, and then both maxima remain 0.
      if (counter > 0)
      {
        if (winning)
          maxWinsCounter = Math.Max(maxWinsCounter, counter);
        else
          maxLossesCounter = Math.Max(maxLossesCounter, counter);
      }

      return new IntPair(maxWinsCounter, maxLossesCounter);
    }

    public IEnumerator<Metric> GetEnumerator()
    {
      return ((IEnumerable<Metric>) _data).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
