/*
 * Stop or limit order changes, with explicit values 0 to 2.
 */
namespace SolnoTix.Services.Events
{
	public enum StopLimitOrderActionType
	{
		Placed = 0,
		Modified = 1,
		Removed = 2
	}
}
