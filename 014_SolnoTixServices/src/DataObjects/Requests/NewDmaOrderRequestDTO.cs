/*
 * Body of a new DMA order: an outer object holding an order strategy number and one nested order.
 * The buy/sell side and the position method have a wire form that differs from their typed form.
 * Each is stored in a private serialized member and exposed through a public property without
 * [DataMember], which converts on every get and set.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;
using TradeDirection = SolnoTix.Enums.OrderDirection;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class NewDmaOrderRequestDTO
    {
        [DataContract()]
        public class NewDmaOrderDTO
        {
            [DataMember()]
            public int TradingAccountId { get; set; }

            [DataMember()]
            public string ClientOrderId { get; set; }

            [DataMember()]
            public int MarketId { get; set; }

            /// <summary>
            /// Wire form of the side, serialized under the name BuySell. The public BuySell
            /// property below has no [DataMember], so only this string is sent, and it is converted
            /// through FromDmaBuySell and ToDmaBuySell.
            /// </summary>
            [DataMember(Name = "BuySell")]
            private string _buySell { get; set; }

            public TradeDirection BuySell
            {
                get { return _buySell.FromDmaBuySell(); }
                set { _buySell = value.ToDmaBuySell(); }
            }

            [DataMember(Name = "OrderType")]
            public string OrderType { get; set; }

            [DataMember()]
            public decimal OrderQty { get; set; }

            [DataMember()]
            public decimal? Price { get; set; }

            [DataMember()]
            public decimal? StopPrice { get; set; }

            [DataMember(Name = "TimeInForce")]
            public string TimeInForce { get; set; }

            [DataMember()]
            public string ExpireDateTime { get; set; }

            [DataMember()]
            public long? ExpireTimeMs { get; set; }

            [DataMember()]
            public string TransactionDateTime { get; set; }

            [DataMember(Name = "PositionMethodId")]
            private int? _positionMethodId;

            /// <summary>
            /// Casts to and from int?, so null stays null. Any integer passes through, even one
            /// that is not a defined OrderPositionMethodType value.
            /// </summary>
            public OrderPositionMethodType? PositionMethodId
            {
                get { return (OrderPositionMethodType?)_positionMethodId; }
                set { _positionMethodId = (int?)value; }
            }
        }

        [DataMember()]
        public int OrderStrategy { get; set; }

        [DataMember()]
        public NewDmaOrderDTO Order { get; set; }
    }
}
