/*
 * Declares a disposable WCF REST contract for DMA trading. One GET lists active DMA orders for an
 * optional trading account id. Every other operation POSTs a bare JSON body to cancel DMA orders,
 * place DMA orders, place or update trade orders, place or update stop-limit orders, or cancel
 * orders. Each of the eight operations is async, declares ErrorDTO as its fault contract and
 * carries the message logger behavior attribute.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Server.Behaviors;

namespace SolnoTix.Services.Server.Clients
{
    [ServiceContract]
    public interface IDmaTradingClient : IDisposable
    {
        /// <summary>
        /// The UriTemplate binds the tradingAccountId parameter into the query string, so renaming
        /// the parameter means changing the template too.
        /// </summary>
        [OperationContract, WebGet(RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "dma/getactiveorders?TradingAccountId={tradingAccountId}")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<ListActiveDmaOrdersResponseDTO> ListActiveDmaOrders(int? tradingAccountId);

        /// <summary>
        /// A Bare body style sends the request DTO itself as the JSON body, not wrapped in an
        /// element named after the parameter.
        /// </summary>
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "dma/cancelorder")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<CancelDmaOrderResponseDTO> CancelDmaOrder(CancelDmaOrderRequestDTO request);

        /// <summary>
        /// Used to create a New Market Order 
        /// </summary>
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
             BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/order/newtradeorder")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> NewTradeDmaOrder(NewTradeOrderRequestDTO request);

        /// <summary>
        /// Used to create Order from any type ( Limit , Stop or StopLimit) 
        /// </summary>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
             BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/dma/neworder")]
        Task<DmaOrderResponseDTO> NewDmaOrder(NewDmaOrderRequestDTO request);


        /// <summary>
        /// Used to create a Update Market Order 
        /// </summary>
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
             BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/order/updatetradeorder")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]

        Task<ApiTradeOrderResponseDTO> UpdateTradeDmaOrder(UpdateTradeOrderRequestDTO request);
        

        //StopLimitOrders--------------------
        [OperationContract,
             WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
                 BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/order/newstoplimitorder")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> NewStopLimitDmaOrder(NewStopLimitOrderRequestDTO request);

        /// <summary>
        /// Stop-limit updates return the same ApiTradeOrderResponseDTO as trade orders, not a
        /// DMA-specific response.
        /// </summary>
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
             BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/order/updatestoplimitorder")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> UpdateStopLimitDmaOrder(UpdateStopLimitOrderRequestDTO request);

        /// <summary>
        /// Posts to order/cancel, which is separate from the dma/cancelorder route used by
        /// CancelDmaOrder, and returns a trade order response.
        /// </summary>
        [OperationContract,
         WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
             BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/order/cancel")]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> CancelOrder(CancelOrderRequestDTO request);
    }
}
