/*
 * Kinds of system lookup tables, numbered from zero in declaration order.
 */
namespace SolnoTix.Services.Enums
{
	public enum SystemLookupType
	{
		Currency,
		OrderApplicability,
		OrderStatus,
		InstructionStatus,
		InstructionStatusReason,
		OrderStatusReason,
		QuoteStatusReason,
	}
}
