/*
 * Extends the shared message visitor with one method for each terminal message kind. Each method
 * receives that concrete message type and returns a string, so adding a new message kind means
 * adding a method here and in every implementer.
 */
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Notifications
{
    public interface ITerminalMessageVisitor : IMessageVisitor
    {
        string VisitDmaRedCardMessage(DmaRedCardMessage message);
        string VisitOrderReasonsMessage(OrderReasonsMessage message);
        string VisitTextMessage(TextMessage message);
        string VisitChartAlertMessage(ChartAlertMessage message);
        string VisitQuoteRejectedMessage(QuoteRejectedMessage message);
        string VisitTickAlertMessage(TickAlertMessage message);
        string VisitTradingSystemAlertMessage(TradingSystemAlertMessage message);
    }
}
