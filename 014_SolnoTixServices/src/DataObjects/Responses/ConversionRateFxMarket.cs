/*
 * Describes an FX market between two currency ids with optional bid and offer prices, serialized
 * under camel-case names. HasConversion checks that the price for one side exists before
 * GetConversion reads it.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ConversionRateFxMarket
    {
        [DataMember(Name = "fromCurrencyId")]
        public int FromCurrencyId { get; set; }

        [DataMember(Name = "toCurrencyId")]
        public int ToCurrencyId { get; set; }

        [DataMember(Name = "marketId")]
        public int MarketId { get; set; }

        [DataMember(Name = "bid")]
        public decimal? Bid { get; set; }

        [DataMember(Name = "offer")]
        public decimal? Offer { get; set; }

        public override string ToString()
        {
            return string.Format("from {0} to {1}", FromCurrencyId, ToCurrencyId);
        }

        /// <summary>
        /// A sell (isBuy false) uses Offer and a buy uses Bid. A null or non-positive price gives
        /// false; for example, Bid 1.25 with isBuy true gives true.
        /// </summary>
        public bool HasConversion(bool isBuy)
        {
            if (isBuy == false)
            {
                return Offer.GetValueOrDefault() > 0m && Offer.HasValue;
            }

            return Bid.GetValueOrDefault() > 0m && Bid.HasValue;
        }

        /// <summary>
        /// Reads the same side without checks, so call HasConversion first; a null price makes
        /// Value throw InvalidOperationException.
        /// </summary>
        public decimal GetConversion(bool isBuy)
        {
            if (isBuy == false)
            {
                return Offer.Value;
            }

            return Bid.Value;
        }
    }
}
