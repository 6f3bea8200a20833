/*
 * Extension methods that walk an order, the stop and limit orders attached through its IfDone
 * entries, and its OcoOrder chain, collecting attached orders, order ids and market ids. Results
 * built with LINQ or yield are evaluated when enumerated, so they read IfDone at that time, not
 * when returned. SetKnockoutToAttachedOrders finds a knockout level and also writes it onto the
 * attached orders.
 */
using System.Linq;
using System.Collections.Generic;
using IxneDor.Collections;

namespace SolnoTix.Services.DataObjects.Extensions
{
    public static class ApiOrderDTOEx
    {
        /// <summary>
        /// A shared zero-length array returned whenever IfDone is null, so no new array is
        /// allocated per call.
        /// </summary>
        private static readonly ApiStopLimitOrderDTO[] _emptyResult = new ApiStopLimitOrderDTO[0];


        public static IEnumerable<ApiStopLimitOrderDTO> GetStopOrders(this ApiOrderDTO order)
        {
            if (order.IfDone != null)
                return order.IfDone.Select(e => e.Stop).Where(e => e != null);

            return _emptyResult;
        }

        public static IEnumerable<ApiStopLimitOrderDTO> GetLimitOrders(this ApiOrderDTO order)
        {
            if (order.IfDone != null)
                return order.IfDone.Select(e => e.Limit).Where(e => e != null);

            return _emptyResult;
        }

        /// <summary>
		/// Return Stop and Limit attached orders (flatten them into one collection for easy loop)
		/// </summary>
		public static IEnumerable<ApiStopLimitOrderDTO> GetAttachedOrders(this ApiOrderDTO parent)
        {
            // The null-conditional chain yields null when IfDone is null, and ?? turns that into
            // an empty sequence. Limits come before stops. For example, entries [Limit L1, no
            // Stop] and [no Limit, Stop S2] give L1, null, null, S2 before the filter, and L1, S2
            // after it.
            return (parent.IfDone?.Select(e => e.Limit)
                .Concat(parent.IfDone.Select(e => e.Stop)))?.Where(e => e != null)
                ?? Enumerable.Empty<ApiStopLimitOrderDTO>();
        }

        /// <summary>
        /// Takes the first non-null stop that has a KnockoutLevel and flags it with IsKnockoutStop.
        /// The lambdas passed to Foreach assign that level to each non-null limit and stop, or null
        /// when no stop carries one. The returned sequence holds limits first, then stops.
        /// </summary>
        public static IEnumerable<ApiStopLimitOrderDTO> SetKnockoutToAttachedOrders(this ApiOrderDTO parent)
        {
            decimal? knockoutLevel = null;

            var knockoutStopOrder = parent.IfDone?.Select(e => e.Stop).Where(f => f != null).FirstOrDefault(s => s.KnockoutLevel != null);
            if (knockoutStopOrder != null && knockoutStopOrder.KnockoutLevel.HasValue)
            {
	            knockoutLevel = knockoutStopOrder.KnockoutLevel.Value;
	            knockoutStopOrder.IsKnockoutStop = true;
            }

            return (parent.IfDone?.Select(e => e.Limit).Where(s => s != null).Foreach(s => s.KnockoutLevel = knockoutLevel)
                .Concat(parent.IfDone?.Select(e => e.Stop).Where(s => s != null).Foreach(s => s.KnockoutLevel = knockoutLevel)))?.Where(e => e != null)
                ?? Enumerable.Empty<ApiStopLimitOrderDTO>();
        }

        /// <summary>
        /// In case Stop and Limit converts it into appropriate Trade order
        /// </summary>
        public static ApiOrderDTO GetOrder(this ApiActiveOrderDTO dto)
        {
            // A trade order is returned when present. Otherwise the stop/limit order is cast with
            // as, giving null if it is null or is not an ApiOrderDTO.
            return dto.TradeOrder == null
                ? dto.StopLimitOrder as ApiOrderDTO
                : dto.TradeOrder;
        }

        /// <summary>
        /// Return Parent, Stop, Limit and OCO orders
        /// </summary>
        public static IEnumerable<ApiOrderDTO> GetAllOrders(this ApiOrderDTO parent)
        {
            // Recurses through OcoOrder, and the null check ends the recursion when an order has
            // no OCO order. Results come in this order: the order itself, its limits, its stops,
            // then the same for each OCO order in turn.
            return parent != null
                ? new[] { parent }.Concat(parent.GetAttachedOrders()).Concat(parent.OcoOrder.GetAllOrders())
                : Enumerable.Empty<ApiOrderDTO>();
        }

        public static IEnumerable<int> GetAllOrderId(this ApiOrderDTO parent)
        {
            return from e in parent.GetAllOrders() select e.OrderId;
        }

        /// <summary>
        /// Searches only the limits and stops directly under IfDone, not OCO orders. Returns null
        /// when no id matches.
        /// </summary>
        public static ApiStopLimitOrderDTO FindAttached(this ApiOrderDTO parent, int attachedOrderId)
        {
            var attached = parent.GetAttachedOrders();
            return attached.FirstOrDefault(e => e.OrderId == attachedOrderId);
        }

        /// <summary>
        /// An iterator, so nothing runs until it is enumerated. It yields the order's own market
        /// first, then for each IfDone entry the limit's market before the stop's. Duplicates are
        /// kept: an order on market 5 with a stop on market 5 yields 5, 5.
        /// </summary>
        public static IEnumerable<int> GetMarkets(this ApiOrderDTO dto)
        {
            if (dto == null)
                yield break;

            yield return dto.MarketId;

            if (dto.IfDone.IsEmpty())
                yield break;

            foreach (var done in dto.IfDone)
            {
                if (done.Limit != null)
                    yield return done.Limit.MarketId;
                if (done.Stop != null)
                    yield return done.Stop.MarketId;
            }
        }
    }
}
