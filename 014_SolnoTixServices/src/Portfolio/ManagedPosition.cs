using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    /// <summary>
    /// Provides information about [managed] open position. Selected by Admin.
    /// </summary>
    public class ManagedPosition : OpenPositionBase
    {
        /// <summary>
        /// [Managed] Trading Account Code. 
        /// </summary>
        /// <value>The name of the trading account.</value>
        public string TradingAccountCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the trading account.
        /// </summary>
        /// <value>The name of the trading account.</value>
        public string TradingAccountName { get; set; }

        /// <summary>
        /// Gets or sets the trading account id.
        /// </summary>
        /// <value>The trading account id.</value>
        public int TradingAccountId { get; set; }

        /// <summary>
        /// Initializes object by values.
        /// </summary>
        /// <param name="masterDto">The master DTO with all information about trade order.</param>
        /// <param name="managedDto">The managed dto.</param>
        /// <returns>
        /// True if object was changed
        /// </returns>
        public bool Init(ApiTradeOrderDTO masterDto, ManagedTradeOrderDTO managedDto)
        {
            // Must run before any field is assigned, because it compares the current state with
            // the incoming DTOs. Run afterwards, it would never report a change.
            var changed = HasDifference(masterDto, managedDto);
            Init(masterDto);

            OrderId = managedDto.OrderId;
            // The ticket id comes from the managed order id, not from the master order.
            TicketId = managedDto.OrderId.ToString();
            TradingAccountName = managedDto.TradingAccountName;
            TradingAccountCode = managedDto.TradingAccountCode;
            TradingAccountId = managedDto.TradingAccountId;
            LastChangeDate = managedDto.LastChangedDateTimeUTC;
            Amount = managedDto.Quantity;
            // Attached orders are replaced with empty arrays, so anything set earlier is dropped
            // for this position.
            StopOrders = new IAttachedOrderDetailsBase[0];
            LimitOrders = new IAttachedOrderDetailsBase[0];
            
            return changed;
        }

        /// <summary>
        /// Order id and quantity are compared with the managed DTO; market, direction, rollover and
        /// price with the master DTO. masterDto.Price must have a value.
        /// </summary>
        private bool HasDifference(ApiTradeOrderDTO masterDto, ManagedTradeOrderDTO managedDto)
        {
            return OrderId != managedDto.OrderId
                   || MarketId != masterDto.MarketId
                   || Direction != masterDto.Direction
                   || IsBuy != (masterDto.Direction == OrderDirection.Buy)
                   || Amount != managedDto.Quantity
                   || AutoRollover != masterDto.AutoRollover
                   || TriggerPrice != masterDto.Price.Value;
        }
    }
}
