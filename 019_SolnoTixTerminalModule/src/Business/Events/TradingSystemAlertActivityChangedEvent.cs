/*
 * Publishes a TradingSystemAlertMessage when trading system alert activity changes.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class TradingSystemAlertActivityChangedEvent : CiPubSubEvent<TradingSystemAlertMessage>
    {
    }
}
