/*
 * Maps quote updates to QuoteDTO by field name, handing the Mapper base a dictionary of field
 * names paired with converting setters.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;


namespace SolnoTix.Services.Streaming.Mappers
{
    public class QuoteMapper : Mapper<QuoteDTO>
    {
        /// <summary>
        /// ApprovalDateTimeUTC is the only field that accepts an empty value, which becomes null.
        /// The Int32, decimal and Boolean fields throw FormatException on an empty string.
        /// </summary>
        private static readonly MapDictionary<QuoteDTO> FieldMappings =
            new MapDictionary<QuoteDTO>
                {
                    { "QuoteId", (p, v) => p.QuoteId = ToInt32(v) },
                    { "OrderId", (p, v) => p.OrderId = ToInt32(v) },
                    { "MarketId", (p, v) => p.MarketId = ToInt32(v) },
                    { "BidPrice", (p, v) => p.BidPrice = ToDecimal(v) },
                    { "BidAdjust", (p, v) => p.BidAdjust = ToDecimal(v) },
                    { "OfferPrice", (p, v) => p.OfferPrice = ToDecimal(v) },
                    { "OfferAdjust", (p, v) => p.OfferAdjust = ToDecimal(v) },
                    { "Quantity", (p, v) => p.Quantity = ToDecimal(v) },
                    { "CurrencyId", (p, v) => p.CurrencyId = ToInt32(v) },
                    { "StatusId", (p, v) => p.StatusId = ToInt32(v) },
                    { "TypeId", (p, v) => p.TypeId = ToInt32(v) },
                    { "RequestDateTimeUTC", (p, v) => p.RequestDateTimeUTC = ToDateTime(v) },
                    { "ApprovalDateTimeUTC", (p, v) => p.ApprovalDateTimeUTC = ToNullableDateTime(v) },
                    { "BreathTimeSecs", (p, v) => p.BreathTimeSecs = ToInt32(v) },
                    { "IsOversize", (p, v) => p.IsOversize = ToBoolean(v) },
                    { "ReasonId", (p, v) => p.ReasonId = ToInt32(v) },
                    { "TradingAccountId", (p, v) => p.TradingAccountId = ToInt32(v) }
                };

        public QuoteMapper()
            : base(FieldMappings)
        {
        }
    }
}
