/*
 * Gathers the trading commands: market buy and sell, conditional and OCO orders, closes by side,
 * Ko-level closes, single-position closes, and amends. Order-opening commands take
 * MarketOrderParameters, side closes and amends take an int, Ko-level closes take
 * KoLevelMarketOrdersParameters, and single-position closes take ClosePositionArgs. CanDeal is
 * exposed beside them as a separate flag.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public interface IOrderCommands
    {
        bool CanDeal { get; }
        /// <summary>
        /// Only the two market-order commands are IAsyncCommand, so callers should await their
        /// execution rather than treat it as a synchronous call.
        /// </summary>
        IAsyncCommand<MarketOrderParameters> BuyMarketCommand { get; }

        IAsyncCommand<MarketOrderParameters> SellMarketCommand { get; }

        IDelegateCommand<MarketOrderParameters> BuyConditionalCommand { get; }

        IDelegateCommand<MarketOrderParameters> SellConditionalCommand { get; }

        IDelegateCommand<MarketOrderParameters> SellOcoCommand { get; }

        IDelegateCommand<MarketOrderParameters> BuyOcoCommand { get; }

        IDelegateCommand<int> CloseMarketBuyPositionsCommand { get; }

        IDelegateCommand<KoLevelMarketOrdersParameters> CloseMarketKoPositionsCommand { get; }

        IDelegateCommand<int> CloseMarketSellPositionsCommand { get; }

        IDelegateCommand<ClosePositionArgs> ClosePositionCommand { get; }

        IDelegateCommand<int> AmendPositionCommand { get; }
        IDelegateCommand<int> AmendAmalgamatedPositionCommand { get; }
    }
}
