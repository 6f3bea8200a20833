using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Commands;

namespace SolnoTix.TerminalModule.Business.Services
{
    /// <summary>
    /// Closes, reverses and amends open positions for the position lists, through confirmation
    /// dialogs or at once in one-click trading.
    /// </summary>
    public interface IPositionManipulator
    {
        /// <summary>
        /// Gets the command that closes one position.
        /// </summary>
        IDelegateCommand<ClosePositionArgs> ClosePositionCommand { get; }

        /// <summary>
        /// Closes every open position.
        /// </summary>
        void CloseAllPositions();

        /// <summary>
        /// Closes the open positions of one market.
        /// </summary>
        void CloseMarketPositions(int marketId, string marketName);

        /// <summary>
        /// Switches the auto-rollover of a position.
        /// </summary>
        void ChangeAutoRollover(int orderId);
    }
}
