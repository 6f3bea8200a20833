/*
 * Abstract base for close-type messages. Its constructors only pass a standard or DMA order and
 * its market through to TradeMessage and add no state of their own.
 */
using SolnoTix;

using SolnoTix.Services.DataObjects;

using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public abstract class CloseMessage : TradeMessage
    {
        protected CloseMessage() { }
        protected CloseMessage(IBasicOrderDetails order, ApiMarketInformationDTO market) : base(order, market) { }
        protected CloseMessage(IBasicDmaOrderDetails order, ApiMarketInformationDTO market) : base(order, market) { }
    }
}
