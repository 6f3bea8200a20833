/*
 * Helper extensions that publish trading notifications on the TradingActivityChangedEvent channel
 * of a Prism event aggregator. The quote notifications only publish. The two red-card helpers also
 * return the message they published, so a caller such as TradeDialogViewModel can display the same
 * instance locally.
 */
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.Services.Events;
namespace SolnoTix.TerminalModule.ViewModels.Helpers
{
    using Prism.Events;
    public static class EventAggregatorExtensions
    {
        public static void SendQuoteRejectedNotification(this IEventAggregator eventAggregator, int reasonId)
        {
            eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(new QuoteRejectedMessage(reasonId));
        }

        public static void SendQuoteExpiredNotification(this IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(new QuoteExpiredMessage());
        }

        /// <summary>
        /// The whole response object travels in the message and is not copied into fields.
        /// </summary>
        public static RedCardMessage SendRedCardNotification(this IEventAggregator eventAggregator, ApiTradeOrderResponseDTOBase response)
        {
            var message = new RedCardMessage
            {
                Response = response
            };

            eventAggregator
                .GetEvent<TradingActivityChangedEvent>()
                .Publish(message);

            return message;
        }

        public static DmaRedCardMessage SendDmaRedCardNotification(this IEventAggregator eventAggregator, DmaOrderResponseDTO response)
        {
            // Only the execution report's text is carried over from the DMA response.
            var message = new DmaRedCardMessage
            {
                Text = response.ExecutionReport.Text
            };

            eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(message);

            return message;
        }
    }
}
