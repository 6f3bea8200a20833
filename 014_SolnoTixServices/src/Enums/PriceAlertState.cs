/*
 * Price alert states, implicitly numbered 0 to 3 in declaration order.
 */
namespace SolnoTix.Services.Enums
{
	public enum PriceAlertState
	{
		Added,

		Updated,

		Deleted,

		Triggered
	}
}
