/*
 * Exposes a grid id and a settable grid state.
 */
using SolnoTix.Controls;

namespace GALVENO.UI.Workspaces
{
	public interface IGridAware
	{
		string GridId { get; }
		GridState GridState { get; set; }
	}
}
