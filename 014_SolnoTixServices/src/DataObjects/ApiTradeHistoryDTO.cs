/*
 * Describes one executed trade in account history: its market, quantities, price, realised profit,
 * costs and any managed trades under it. The classification properties compare OpeningOrderIds
 * with OrderId. A trade is opening when its only opening order is itself, and closing when any
 * listed opening order differs from it. Type combines these with the Liquidation flag, which takes
 * precedence over both.
 */
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiTradeHistoryDTO
    {
        public OrderDirection Direction
        {
            get { return _direction.ToDirection(); }
            set { _direction = value.ToStringValue(); }
        }

        [DataMember(Name="Direction")]
        private string _direction = OrderDirections.Buy;

        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// Starts empty from the constructor; IsOpening, IsClosing and Type all read it.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public int[] OpeningOrderIds { get; set; }

        [DataMember]
        public int MarketId { get; set; }

        [DataMember]
        public string MarketName { get; set; }

        [DataMember]
        public decimal OriginalQuantity { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public decimal? RealisedPnl { get; set; }

        [DataMember]
        public string RealisedPnlCurrency { get; set; }

        [DataMember]
        public DateTime LastChangedDateTimeUtc { get; set; }

        [DataMember]
        public DateTime ExecutedDateTimeUtc { get; set; }

        [DataMember]
        public string TradeReference { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? Commission { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? SpreadCost { get; set; }

        [DataMember(Name = "KnockOutLevel", IsRequired = false)]
        public decimal? KnockoutLevel { get; set; }

        [DataMember]        
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "SanitizeObject requires arrays (not enumerable)")]
        public ManagedTradeHistoryDTO[] ManagedTrades { get; set; }

        [DataMember]
        public bool Liquidation { get; set; }

        /// <summary>
        /// Example: OrderId 7 with OpeningOrderIds {7} gives true; {7, 9} or an empty array gives
        /// false.
        /// </summary>
        public bool IsOpening
        {
            get
            {
                return (OpeningOrderIds.Length==1) && (OpeningOrderIds[0] == OrderId);
            }
        }
        /// <summary>
        /// Example: OrderId 7 with {5} or {7, 5} gives true; {7} or an empty array gives false, so
        /// a trade listing only itself is not closing.
        /// </summary>
        public bool IsClosing
        {
            get
            {
                return (OpeningOrderIds.Any(i=>i!=OrderId));
            }
        }

        /// <summary>
        /// Checks liquidation first, then closing, and otherwise returns Opening. An empty
        /// OpeningOrderIds without liquidation therefore falls through to Opening, although
        /// IsOpening is false for it.
        /// </summary>
        public TradeHistoryOrderType Type
        {
            get
            {
                if (Liquidation)
                {
                    return TradeHistoryOrderType.Liquidation;
                }
                else if (IsClosing)
                {
                    return TradeHistoryOrderType.Closing;
                }
                else
                {
                    return TradeHistoryOrderType.Opening;
                }
            }
        }

        public ApiTradeHistoryDTO()
        {
            OpeningOrderIds = new int[0];
        }

        /// <summary>
        /// Produces text such as "#7 " followed by the direction's enum name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("#{0} {1}", OrderId, Direction);
        }
    }
}
