/*
 * Declares a visitor with one string-returning method per concrete message class, so a caller gets
 * type-specific text by calling the matching Visit method without casting.
 * IMasterTradeMessageBuilder.Build takes an instance of this visitor together with a master trade
 * message. Because this is an interface, adding a message type means adding a method here and in
 * every class that implements it.
 */
namespace SolnoTix.Services.Notifications.Messages
{
    public interface IMessageVisitor
    {
        string VisitUpdateOrderMessage(UpdateOrderMessage message);
        string VisitNewMasterTradeMessage(NewMasterTradeMessage message);
        string VisitNewOrderMessage(NewOrderMessage message);
        string VisitNewTradeMessage(NewTradeMessage message);
        /// <summary>
        /// These six knockout visits match, kind for kind, the six Build overloads of
        /// IKnockoutMessageBuilder.
        /// </summary>
        string VisitKnockoutNewTradeMessage(KnockoutNewTradeMessage message);
        string VisitKnockoutNewOrderMessage(KnockoutNewOrderMessage message);
        string VisitKnockoutDeleteOrderMessage(KnockoutDeleteOrderMessage message);
        string VisitKnockoutCloseTradeMessage(KnockoutCloseTradeMessage message);
        string VisitKnockoutUpdateOrderMessage(KnockoutUpdateOrderMessage message);
        string VisitKnockoutUpdateTradeMessage(KnockoutUpdateTradeMessage message);
        string VisitOrderDeclinedMessage(OrderDeclinedMessage message);
        string VisitRedCardMessage(RedCardMessage message);
        string VisitUpdateMasterTradeMessage(UpdateMasterTradeMessage message);
        string VisitUpdateTradeMessage(UpdateTradeMessage message);
        string VisitAlgorithmMessage(AlgorithmMessage message);
        /// <summary>
        /// Managed and master trade messages each have separate visits for new, update, cancel and
        /// close.
        /// </summary>
        string VisitCancelManagedTradeMessage(CancelManagedTradeMessage message);
        string VisitCancelMasterTradeMessage(CancelMasterTradeMessage message);
        string VisitCloseManagedTradeMessage(CloseManagedTradeMessage message);
        string VisitCloseMasterTradeMessage(CloseMasterTradeMessage message);
        string VisitCloseTradeMessage(CloseTradeMessage message);
        string VisitDeleteOrderMessage(DeleteOrderMessage message);
        string VisitErrorMessage(ErrorMessage message);
        string VisitManagedRedCardMessage(ManagedRedCardMessage message);
        string VisitNewManagedTradeMessage(NewManagedTradeMessage message);
        string VisitUpdateManagedTradeMessage(UpdateManagedTradeMessage message);
    }
}
