/*
 * Implements the portfolio service interface with no data behind it. List queries return empty
 * arrays, counts return zero and NFA checks return false. Single lookups, by-market queries, data
 * requests and order placement return null. Nothing is stored, so calls share no state and need no
 * order.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Portfolio.PendingOrders;
using System;
using System.Threading.Tasks;

namespace SolnoTix.Services.Portfolio
{
    public class NullPortfolioService : IPortfolioService
    {
        public ApiIfDoneDTO FindAssociatedOrders(int marketId)
        {
            return null;
        }

        /// <summary>
        /// The predicate is never invoked, and the result is an empty array, not null.
        /// </summary>
        public OpenPosition[] FindPositions(Func<OpenPosition, bool> predicate)
        {
            return new OpenPosition[0];
        }

        public OpenPosition[] GetOpenPositions()
        {
            return new OpenPosition[0];
        }

        public int CountPositions(Func<OpenPosition, bool> predicate)
        {
            return 0;
        }

        public int CountPositions()
        {
            return 0;
        }

        public int CountOrders()
        {
            return 0;
        }

        public OpenPositionBase GetOpenPosition(int orderId)
        {
            return null;
        }

        /// <summary>
        /// Unlike the whole-portfolio queries, the by-market lookups here and for pending orders
        /// return null rather than an empty array, so callers must test for null.
        /// </summary>
        public OpenPosition[] GetOpenPositionByMarketId(int marketId)
        {
            return null;
        }

        public PendingOrders.PendingOrder[] GetPendingOrders()
        {
            return new PendingOrders.PendingOrder[0];
        }


        public PendingOrders.DmaPendingOrder[] GetDmaPendingOrders()
        {
            return new PendingOrders.DmaPendingOrder[0];
        }

        public PendingOrders.PendingOrder GetPendingOrder(int orderId)
        {
            return null;
        }

        public PendingOrders.DmaPendingOrder GetDmaPendingOrder(string orderId)
        {
            return null;
        }

        public PendingOrders.PendingOrder[] GetPendingOrderByMarketId(int marketId)
        {
            return null;
        }

        public IBasicOrderDetails GetOrder(int orderId)
        {
            return null;
        }

        /// <summary>
        /// Nothing is read, whatever forceInitialRead is. The returned task is null rather than
        /// completed, so callers need a null check before awaiting it.
        /// </summary>
        public Task RequestPortfolioData(bool forceInitialRead)
        {
            return null;
        }

        public bool IsNfaClosureDisabled(int orderId)
        {
            return false;
        }

        public bool IsNfaAmountDisabled()
        {
            return false;
        }

        /// <summary>
        /// Nothing is sent; both Trade and DmaTrade hand back a null task instead of a response.
        /// </summary>
        public Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO order)
        {
            return null;
        }

        public Task<DmaOrderResponseDTO> DmaTrade(NewDmaOrderRequestDTO order)
        {
            return null;
        }
    }
}
