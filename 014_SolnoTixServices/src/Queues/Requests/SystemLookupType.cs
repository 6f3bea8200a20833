/*
 * Lists the kinds of system reference data that a queue lookup request can name.
 */
namespace SolnoTix.Services.Queues.Requests
{
    public enum SystemLookupType
    {
        Currency,
        OrderApplicability,
        OrderStatus,
        InstructionStatus,
        InstructionStatusReason,
        OrderStatusReason,
        QuoteStatusReason
    }
}
