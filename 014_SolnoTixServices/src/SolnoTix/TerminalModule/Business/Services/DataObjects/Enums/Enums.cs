/*
 * Explicitly numbered enums for order and quote data: premium units, position method, statuses,
 * order types and tag types.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Enums
{
	public enum GuaranteedOrderPremiumUnitType
	{
		Undefined = 0,
		MultipleOfQuantity = 1,
		PercentOfConsideration = 2
	}

	/// <summary>
	/// No member is zero, so an unset value matches no name.
	/// </summary>
	public enum OrderPositionMethodType
	{
		LongOrShortOnly = 1,
		LongAndShort = 2
	}

	public enum OrderStatus
	{
		Pending = 1,
		Accepted = 2,
		Open = 3,
		Cancelled = 4,
		Rejected = 5,
		Suspended = 6,
		/// <summary>
		/// Value 7 is not assigned, so OrderStatus jumps from Suspended to YellowCard.
		/// </summary>
		YellowCard = 8,
		Closed = 9,
        RedCard = 10,
        Triggered = 11
	}

	public enum OrderType
	{
		Trade = 1,
		Stop = 2,
		Limit = 3
	}

	public enum QuoteStatus
	{
		Pending = 1,
		Accepted = 2,
		Rejected = 3,
		Closed = 4,
		Error = 5,
        RedCard = 6
	}

	public enum TagType
	{
		Primary = 1,
		Secondary = 2
	}
}
