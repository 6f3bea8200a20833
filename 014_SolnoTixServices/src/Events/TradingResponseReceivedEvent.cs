/*
 * Pub/sub event for a received trade order response. The args bundle the response DTO, its origin
 * info and the trading action, all of which can be set after construction.
 */
using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Origins;

namespace SolnoTix.Services.Events
{
    public class TradingResponseReceivedEventArgs : EventArgs
    {
        public ApiTradeOrderResponseDTO Response { get; set; }

        public OriginInfo OriginInfo { get; set; }

        public TradingEventAction TradingAction { get; set; }
    }

    public class TradingResponseReceivedEvent : CiPubSubEvent<TradingResponseReceivedEventArgs>
    {
    }
}
