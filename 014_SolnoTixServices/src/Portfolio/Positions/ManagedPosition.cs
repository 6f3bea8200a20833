/*
 * A managed position mirrors a master trade order but carries its own order id, quantity and
 * trading account. Initialize first checks for a difference against the incoming pair. It then
 * fills everything from the master through the base Initialize and overrides the identity,
 * account, change date and amount from the managed DTO. The result tells the caller whether any
 * tracked field changed.
 */
using System.Collections.Concurrent;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Portfolio.Positions
{
    public class ManagedPosition : OpenPositionBase
    {
        public bool Initialize(ApiTradeOrderDTO masterDto, ManagedTradeOrderDTO managedDto)
        {
            // This must run before any assignment; otherwise the current values would already
            // equal the incoming ones and the result would be false.
            var different = HasDifference(masterDto, managedDto);

            // The base Initialize also computes a difference flag, but it is ignored here because
            // it compares against the master's order id and quantity.
            Initialize(masterDto);

            OrderId = managedDto.OrderId;
            TicketId = managedDto.OrderId.ToString();
            TradingAccountName = managedDto.TradingAccountName;
            TradingAccountCode = managedDto.TradingAccountCode;
            TradingAccountId = managedDto.TradingAccountId;
            LastChangeDate = managedDto.LastChangedDateTimeUTC;
            Amount = managedDto.Quantity;

            // Managed positions get empty stop and limit lists, so the master's attached orders
            // copied by the base Initialize are not shown on them.
            StopOrders = new IAttachedOrderDetailsBase[0];
            LimitOrders = new IAttachedOrderDetailsBase[0];
            return different;
        }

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

        public string TradingAccountCode { get; set; }

        public string TradingAccountName { get; set; }

        public int TradingAccountId { get; set; }
    }
}
