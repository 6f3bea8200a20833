/*
 * The first three members are 0 to 2; the rest have explicit even values.
 */
namespace SolnoTix.Services.Enums
{
	public enum DmaOrderStatus
	{
		New,
		PartiallyFilled,
		Filled,
		Canceled = 4,
		PendingCancel = 6,
		Rejected = 8,
		PendingNew = 10,
		Expired = 12,
		PendingReplace = 14
	}
}
