/*
 * Carries a stop or limit order attached to a trade, and serializes only the order id, trigger
 * price, quantity, guaranteed flag and trade reference. The stop, knockout and trailing flags have
 * no DataMember, so they stay local to the process.
 */
using System.Runtime.Serialization;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public sealed class ApiBasicStopLimitOrderDTO : IAttachedOrderDetailsBase
    {
        [DataMember]
        public int OrderId { get; set; }

        [DataMember]
        public decimal TriggerPrice { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public bool Guaranteed { get; set; }

        public bool IsStop { get; set; }

        public decimal? KnockoutLevel { get; set; }

        /// <summary>
        /// Derived from KnockoutLevel, so any stored level, zero included, marks the order as
        /// knockout.
        /// </summary>
        public bool IsKnockout { get { return KnockoutLevel.HasValue; } }

        public bool IsKnockoutStop { get; set; }

        /// <summary>
        /// The interface's Amount reads Quantity.
        /// </summary>
        decimal IAttachedOrderDetailsBase.Amount { get { return Quantity; } }

        [DataMember]
        public string TradeReference { get; set; }

        public bool IsTrailing { get; set; }
    }
}
