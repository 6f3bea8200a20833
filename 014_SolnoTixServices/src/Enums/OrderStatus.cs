/*
 * Explicit values skip 7 and start at 1, so both 0 and 7 cast to unnamed values.
 */
namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   OrderStatus status
	/// </summary>
	public enum OrderStatus
	{
		Pending = 1,
		Accepted = 2,
		Open = 3,
		Cancelled = 4,
		Rejected = 5,
		Suspended = 6,
		YellowCard = 8,
		Closed = 9,
		RedCard = 10,
		Triggered = 11
	}
}
