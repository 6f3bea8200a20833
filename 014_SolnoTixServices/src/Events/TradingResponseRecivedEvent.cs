namespace SolnoTix.Services.Events
{
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.TradeOrigins;

    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Carries a trade order response together with its origin and the trading action that produced
    /// it.
    /// </summary>
    public class TradingResponseRecivedEventArgs
    {
        public ApiTradeOrderResponseDTO Response { get; set; }
        
        public TradeOriginInfo OriginInfo { get; set; }

        public TradingEventAction TradingAction { get; set; }
    }

    /// <summary>
    /// Prism event raised when a trading response arrives.
    /// </summary>
    public class TradingResponseRecivedEvent : CompositePresentationEvent<TradingResponseRecivedEventArgs>
    {
    }
}
