/*
 * Maps trade margin updates to TradeMarginDTO by reading each field at a fixed position rather
 * than through a name dictionary. The schema array is handed to MapperBase as Schema, and Map
 * reads the same fields by one-based position, so the array order and the numbers in Map must stay
 * in step. An unchanged field takes its old value through GetValue.
 */
using SolnoTix.Services.DataObjects;

using Lightstreamer.DotNet.Client;

using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Streaming.Mappers
{
    public class TradeMarginMapper : MapperBase<TradeMarginDTO>
    {
        /// <summary>
        /// Order matters here: the nth name is read at position n in Map, so Multiplier, the eighth
        /// name, is read at 8.
        /// </summary>
        private static readonly string[] _schema =
        {
            "ClientAccountId",
            "DirectionId",
            "MarginRequirementConverted",
            "MarginRequirementConvertedCurrencyISOCode",
            "MarginRequirementConvertedCurrencyId",
            "MarketId",
            "MarketTypeId",
            "Multiplier",
            "OTEConverted",
            "OTEConvertedCurrencyISOCode",
            "OTEConvertedCurrencyId",
            "OrderId",
            "PriceCalculatedAt",
            "PriceTakenAt",
            "Quantity"
        };

        public TradeMarginMapper()
            : base(_schema)
        {
        }

        /// <summary>
        /// Positions start at 1, so ClientAccountId (_schema[0]) is read at 1 and Quantity at 15.
        /// Inserting or removing a name shifts every later position. DirectionId is cast to the
        /// enum without a range check.
        /// </summary>
        public override TradeMarginDTO Map(IUpdateInfo info) => new TradeMarginDTO
        {
            ClientAccountId = GetValue(1, info, ToInt32),
            DirectionId = GetValue(2, info, ToOrderDirection),
            MarginRequirementConverted = GetValue(3, info, ToDecimal),
            MarginRequirementConvertedCurrencyISOCode = GetValue(4, info, ToString),
            MarginRequirementConvertedCurrencyId = GetValue(5, info, ToInt32),
            MarketId = GetValue(6, info, ToInt32),
            MarketTypeId = GetValue(7, info, ToInt32),
            Multiplier = GetValue(8, info, ToDecimal),
            OTEConverted = GetValue(9, info, ToDecimal),
            OTEConvertedCurrencyISOCode = GetValue(10, info, ToString),
            OTEConvertedCurrencyId = GetValue(11, info, ToInt32),
            OrderId = GetValue(12, info, ToInt32),
            PriceCalculatedAt = GetValue(13, info, ToDecimal),
            PriceTakenAt = GetValue(14, info, ToDecimal),
            Quantity = GetValue(15, info, ToDecimal)
        };
    }
}
