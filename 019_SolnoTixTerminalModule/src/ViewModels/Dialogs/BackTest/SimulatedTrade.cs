/*
 * Describes one price bar of a back test. It records which open/close buy/sell actions fired on
 * that bar and whether the trade is long or short. It also has settable price, PnL, made/lost and
 * equity-curve values. The constructor does not fill `MadeLost`, `Pnl` or `EquityCurve`; those are
 * left for the caller to set.
 */
using System;
using IxneDor.Algo;
using IxneDor.Helpers;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class SimulatedTrade
  {
    public DateTime Date { get; }
    public TradeActions TradeActions { get; }
    public TradeType TradeType { get; }

    public decimal Price { get; set; }
    public decimal? MadeLost { get; set; }
    public decimal? Pnl { get; set; }
    public decimal EquityCurve { get; set; }

    /// <summary>
    /// Builds a trade directly from a type, actions and PnL without a bar, so `Date` and `Price`
    /// keep their default values.
    /// </summary>
    internal SimulatedTrade(TradeType tradeType, TradeActions tradeActions, decimal? pnl)
    {
      TradeType = tradeType;
      TradeActions = tradeActions;
      Pnl = pnl;
    }


    /// <summary>
    /// Reads element `index` of every trading series and combines the actions that fire there.
    /// Several of them can fire on the same bar, so the flags are OR-ed together.
    /// </summary>
    public SimulatedTrade(PriceBar bar, ITrading[] trades, INotAlwaysInTheMarket notAlwaysInTheMarket, int index)
    {
      Date = bar.Date;

      foreach (var trade in trades)
      {
        if (trade.Series[index])
        {
          if (trade.IsBuy) TradeActions |= trade.IsOpen ? TradeActions.OpenBuy : TradeActions.CloseBuy;
          else TradeActions |= trade.IsOpen ? TradeActions.OpenSell : TradeActions.CloseSell;
        }
      }

      // A bar with no action keeps `Price` 0 and the default `TradeType`.
      if (TradeActions == TradeActions.None)
        return;

      Price = bar.Close;
      // When exit signals are available they decide the type, and a long exit is checked first.
      // Otherwise the open flags decide: `OpenSell` gives `Long`, and `OpenBuy` gives `Short` only
      // if `OpenSell` is not also set.
      if (notAlwaysInTheMarket != null)
      {
        if (notAlwaysInTheMarket.LongExitSignal[index]) TradeType = TradeType.Long;
        else if (notAlwaysInTheMarket.ShortExitSignal[index]) TradeType = TradeType.Short;
      }
      else
      {
        if (TradeActions.IsSet(TradeActions.OpenSell)) TradeType = TradeType.Long;
        else if (TradeActions.IsSet(TradeActions.OpenBuy)) TradeType = TradeType.Short;
      }
    }

    public override String ToString()
    {
      return String.Format("{0} {1}", Date, TradeActions);
    }
  }
}
