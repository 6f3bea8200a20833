
/*
 * Three order events: Placed, Modified or Removed; Placed is default.
 */
namespace SolnoTix.TerminalModule.Business.Events.Arguments
{
	public enum OrderActionType
	{
		Placed,
		Modified,
		Removed
	}
}
