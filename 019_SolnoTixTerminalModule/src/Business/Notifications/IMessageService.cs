/*
 * Returns the stored alert-activity, trading-activity and trading-system-alert messages as arrays,
 * with a separate clear method for each group. Trading-system alerts come back typed as
 * TradingSystemAlertMessage.
 */
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Notifications
{
    public interface IMessageService
    {
        Message[] GetAlertActivityMessages();
        void ClearAlertActivityMessages();

        Message[] GetTradingActivityMessages();
        TradingSystemAlertMessage[] GetTradingSystemsAlertsMessages();
        void ClearTradingSystemsAlertsMessages();
        void ClearTradingActivityMessages();
    }
}
