/*
 * Holds a list's saved state: the maximum number of results to show.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	public class ListState
    {
        #region Properties

        public int MaxResults { get; set; }

        #endregion
    }
}
