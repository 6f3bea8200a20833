/*
 * Prism aggregator event that carries a TradingResponseReceivedEventArgs payload to its
 * subscribers.
 */
namespace SolnoTix.Services.Events
{
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.TradeOrigins;

    using Microsoft.Practices.Prism.Events;

    public class TradingResponseRecivedEvent : CompositePresentationEvent<TradingResponseReceivedEventArgs>
    {
    }
}
