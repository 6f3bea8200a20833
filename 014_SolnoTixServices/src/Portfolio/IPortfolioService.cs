/*
 * Declares the portfolio facade: queries over open positions and over pending orders. Plain orders
 * are keyed by integer order id and DMA orders by string id. The facade also covers an async
 * portfolio refresh and async submission of trade and DMA orders. Only RequestPortfolioData, Trade
 * and DmaTrade return tasks; every query is synchronous.
 */
using System;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Portfolio.PendingOrders;
using System.Threading.Tasks;
 

namespace SolnoTix.Services.Portfolio
{
    public interface IPortfolioService
    {
        ApiIfDoneDTO FindAssociatedOrders(int marketId);

        OpenPosition[] FindPositions(Func<OpenPosition, bool> predicate);
        
        OpenPosition[] GetOpenPositions();

        int CountPositions(Func<OpenPosition, bool> predicate);

        int CountPositions();

        int CountOrders();

        /// <summary>
        /// Returns the base position type, whereas GetOpenPositions and GetOpenPositionByMarketId
        /// return OpenPosition.
        /// </summary>
        OpenPositionBase GetOpenPosition(int orderId);

        OpenPosition[] GetOpenPositionByMarketId(int marketId);

        PendingOrder[] GetPendingOrders();

        DmaPendingOrder[] GetDmaPendingOrders();

        PendingOrder GetPendingOrder(int orderId);

        DmaPendingOrder GetDmaPendingOrder(string orderId);

        PendingOrder[] GetPendingOrderByMarketId(int marketId);

        IBasicOrderDetails GetOrder(int orderId);

        Task RequestPortfolioData(bool forceInitialRead);

        bool IsNfaClosureDisabled(int orderId);

        bool IsNfaAmountDisabled();

        Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO order);

        Task<DmaOrderResponseDTO> DmaTrade(NewDmaOrderRequestDTO order);
    }
}
