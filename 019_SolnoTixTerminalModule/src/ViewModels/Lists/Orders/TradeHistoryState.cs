/*
 * Extends the list state with the account selected for trade history.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	public class TradeHistoryState : ListState
    {
        #region Properties

        public int SelectedAccountId { get; set; }

        #endregion
    }
}
