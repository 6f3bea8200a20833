/*
 * Order action kinds, each with Description text for display; for example, OpeningOrder shows as
 * "Opening". Unknown is the zero default.
 */
using System.ComponentModel;

namespace SolnoTix.Services.DataObjects.Responses
{
	public enum OrderActionType
	{
		[Description("Unknown")]
		Unknown = 0,
		[Description("Opening")]
		OpeningOrder = 1,
		[Description("Full Close")]
		FullClose = 2,
		[Description("Part Close")]
		PartClose = 3,
		[Description("Quantity Decrease")]
		QuantityDecrease = 4,
		[Description("Quantity Increase")]
		QuantityIncrease = 5,
		[Description("Add Order")]
		AddOrder = 6,
		[Description("Rolled Order")]
		RolledOrder = 7,
		[Description("Cancelled Order")]
		CancelledOrder = 8,
	}
}
