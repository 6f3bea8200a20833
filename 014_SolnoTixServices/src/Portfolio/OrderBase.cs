/*
 * Abstract base holding the details common to an order or position, told apart by IsPosition:
 * identity, market, direction, amount, dates, attached stop and limit orders, and if/done pairs.
 * Setters are protected, so derived types fill the values; only KnockoutLevel is publicly
 * settable. Attributes steer the comparer: LastChangeDate and both IfDone views are skipped, while
 * stop and limit arrays are matched element by element on OrderId. Helpers turn AssociatedOrders
 * into an array and search IfDone for a complete stop/limit pair.
 */
using System;
using IxneDor.Core;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using IxneDor.Comparer;
using IxneDor.Interfaces;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Portfolio
{
    public abstract class OrderBase : ObjectBase, IBasicOrderDetails, IIdentified
    {
        public abstract bool IsPosition
        {
            get;
        }

        #region IIdentified

        /// <summary>
        /// OrderId, boxed as object, serves as the identity seen through IIdentified.
        /// </summary>
        object IIdentified.Id
        {
            get { return OrderId; }
        }

        #endregion

        public int OrderId { get; protected set; }
        public int MarketId { get; protected set; }
        public string TicketId { get; protected set; }
        public bool IsBuy { get; protected set; }
        public decimal Amount { get; protected set; }

        public DateTime? ExecutedDate { get; protected set; }

        [IgnoreCompare]
        public DateTime LastChangeDate { get; protected set; }

        [CompareKey("OrderId")]
        public IAttachedOrderDetailsBase[] StopOrders { get; protected set; }

        [CompareKey("OrderId")]
        public IAttachedOrderDetailsBase[] LimitOrders { get; protected set; }

        public decimal TriggerPrice { get; protected set; }

        [IgnoreCompare]
        public ApiIfDoneDTO[] IfDone { get; protected set; }

        public ApiIfDoneDTO AssociatedOrders { get; protected set; }

        public bool HasAssociatedOrders
        {
            get
            {
                // True only when an associated set exists and at least one leg is set; a set with
                // both legs null counts as none.
                return AssociatedOrders != null && (AssociatedOrders.Stop != null || AssociatedOrders.Limit != null);
            }
        }

        /// <summary>
        /// Stop comes before limit and null legs are left out, so the result has zero, one or two
        /// elements and is never null.
        /// </summary>
        public IAttachedOrderDetailsBase[] GetAssociatedOrders()
        {
            if (AssociatedOrders == null)
            {
                return new IAttachedOrderDetailsBase[0];
            }

            if (AssociatedOrders.Stop != null && AssociatedOrders.Limit != null)
            {
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Stop, AssociatedOrders.Limit };
            }
            else if (AssociatedOrders.Stop != null)
            {
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Stop };
            }
            else if (AssociatedOrders.Limit != null)
            {
                return new IAttachedOrderDetailsBase[] { AssociatedOrders.Limit };
            }
            else
            {
                return new IAttachedOrderDetailsBase[0];
            }
        }


        [IgnoreCompare]
        IIfDone[] IBasicOrderDetails.IfDone
        {
            get
            {
                // A new IIfDone array is built on each read, so changes to it do not reach IfDone.
                return IfDone.Cast<IIfDone>().ToArray();
            }
        }

        public bool HasAttachedPair(int orderId)
        {
            // IsEmpty is checked before Any runs. A pair matches only when both legs exist and
            // either leg's OrderId equals orderId. For example, a pair with Limit 7 and a null
            // Stop never matches 7.
            return !IfDone.IsEmpty() && IfDone.Any(pair =>
                 pair.Limit != null && pair.Stop != null
                && (pair.Limit.OrderId == orderId || pair.Stop.OrderId == orderId));
        }

        public decimal? KnockoutLevel
        {
            get; set;
        }

        public override string ToString()
        {
            // For example, OrderId 12 in market 400 prints "O:12 M:400".
            return string.Format("O:{0} M:{1}", OrderId, MarketId);
        }

        public string ProfileName { get; protected set; }

        public OrderPositionMethodType? PositionMethodId { get; protected set; }
    }
}
