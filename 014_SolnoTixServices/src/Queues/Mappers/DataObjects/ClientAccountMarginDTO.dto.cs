/*
 * Margin data for one trading account, mapped from the serialized names given in the DataMember
 * attributes.
 */
namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract()]
    public class ClientAccountMarginDTO : AccountMarginDTO
    {
        /// <summary>
        /// ISO Code e.g. EUR
        /// </summary>
        [DataMember(Name = "currencyIsoCode")]
        public string CurrencyISO { get; set; }

        [DataMember(Name = "tradingAccountId")]
        public int TradingAccountId { get; set; }

        /// <summary>
        /// Shared instance that AccountMarginService returns when it has no entry; the field is not
        /// readonly and its properties are settable.
        /// </summary>
        public static ClientAccountMarginDTO Empty = new ClientAccountMarginDTO();
    }
}
