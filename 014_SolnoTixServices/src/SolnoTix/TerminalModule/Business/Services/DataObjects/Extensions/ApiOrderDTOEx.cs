/*
 * Extension methods that walk an order and the orders hanging off it. Attached stop and limit
 * orders come from the order's IfDone entries, with null legs filtered out. GetAllOrders also
 * follows the OcoOrder link recursively, so id lists cover the whole chain. GetMarkets yields
 * market ids from the order and its IfDone legs but does not follow OcoOrder.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Extensions
{
    public static class ApiOrderDTOEx
    {
        /// <summary>
        /// Shared empty array returned whenever IfDone is null, so no new array is made per call.
        /// </summary>
        private static readonly ApiStopLimitOrderDTO[] _emptyResult = new ApiStopLimitOrderDTO[0];

        /// <summary>
        /// Gets a list of stop attached orders from this instance.
        /// </summary>
        public static IEnumerable<ApiStopLimitOrderDTO> GetStopOrders(this ApiOrderDTO order)
        {
            return order.IfDone == null
                ? _emptyResult
                : order.IfDone.Select(e => e.Stop).Where(e => e != null);
        }

        /// <summary>
        /// Gets a list of limit attached orders from this instance.
        /// </summary>
        public static IEnumerable<ApiStopLimitOrderDTO> GetLimitOrders(this ApiOrderDTO order)
        {
            return order.IfDone == null
                ? _emptyResult
                : order.IfDone.Select(e => e.Limit).Where(e => e != null);
        }
        
        /// <summary>
        /// Limits come first, then stops. A null IfDone gives an empty result, as in GetStopOrders and
        /// GetLimitOrders.
        /// </summary>
        public static IEnumerable<ApiStopLimitOrderDTO> GetAttachedOrders(this ApiOrderDTO parent)
        {
            // For IfDone entries A and B this yields A.Limit, B.Limit, A.Stop, B.Stop, skipping
            // any that are null.
            return parent.IfDone == null
                ? _emptyResult
                : parent.IfDone.Select(e => e.Limit).Concat(parent.IfDone.Select(e => e.Stop)).Where(e => e != null);
        }

        public static IEnumerable<ApiOrderDTO> GetAllOrders(this ApiOrderDTO parent)
        {
            if (parent != null)
                return new[] { parent }.Concat(parent.GetAttachedOrders()).Concat(parent.OcoOrder.GetAllOrders());
            return Enumerable.Empty<ApiOrderDTO>();
        }

        public static IEnumerable<int> GetAllOrderId(this ApiOrderDTO parent)
        {
            // Covers attached and OCO-linked orders too; repeated ids are not removed.
            return parent.GetAllOrders().Select(e => e.OrderId);
        }

        public static ApiStopLimitOrderDTO FindAttached(this ApiOrderDTO parent, int attachedOrderId)
        {
            // Searches only the parent's own limits and stops, not the OcoOrder chain, and returns
            // null when no id matches.
            return parent.GetAttachedOrders().FirstOrDefault(e => e.OrderId == attachedOrderId);
        }

        public static IEnumerable<int> GetMarkets(this ApiOrderDTO dto)
        {
            // As an iterator, none of this runs until enumeration; a null order gives an empty
            // sequence.
            if (dto != null)
            {
                yield return dto.MarketId;
            }
            else
            {
                yield break;
            }

            // Each IfDone entry yields its limit's market before its stop's, so the same market id
            // can appear several times.
            if (!dto.IfDone.IsEmpty())
            {
                foreach (var ifDone in dto.IfDone)
                {
                    if (ifDone.Limit != null)
                    {
                        yield return ifDone.Limit.MarketId;
                    }

                    if (ifDone.Stop != null)
                    {
                        yield return ifDone.Stop.MarketId;
                    }
                }
            }
        }
    }
}
