/*
 * Lists market statuses numbered 0 to 4, with Unknown set apart at 128.
 */
namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    public enum MarketStatusSummary
    {
        Normal = 0,
        Indicative = 1,
        PhoneOnly = 2,
        Suspended = 3,
        Closed = 4,
        Unknown = 128
    }
}
