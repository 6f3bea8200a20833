/*
 * Abstract base for order view models that report the outcome of a submitted order as an analytics
 * message. A subclass supplies its trading action and builds the message in GetAnalytics.
 * SendAnalytics sorts the server response into success or failure and fills in the failure reason,
 * local creation time and summed P&L. It then publishes the message through the event aggregator
 * it inherits from its base.
 */
using System;
using System.Linq;
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using GALVENO.UI.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.TerminalModule.Business.Analytics;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public abstract class AnalyticsOrderViewModel:AmountAwareViewModel
    {
        private readonly ITraderLocalizationRegistry _traderLocalizationRegistry;
        public abstract TradingEventAction TradingAction { get;  }
        protected IDataFormatter DataFormatter { get; }
        protected AnalyticsOrderViewModel(ITraderLocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
            ApiMarketInformationDTO market, IDataFormatter dataFormatter) : base(localizationRegistry, eventAggregator)
        {
            // A formatter is required because SendAnalytics uses it for every message timestamp;
            // the other arguments are not checked here.
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }

            _traderLocalizationRegistry = localizationRegistry;
            Market = market;
            DataFormatter = dataFormatter;
        }

        protected abstract DealTicketSubmittedAnalytics GetAnalytics(string resultedAction);

        protected void SendAnalytics(ApiTradeOrderResponseDTOBase result, AnalyticsOrderViewModel sender)
        {
            // Only an Accepted or Pending result counts as success; any other status gets a
            // localized failure reason, looked up with 69 as the third argument.
            var error = result.Status != InstructionStatus.Accepted && result.Status != InstructionStatus.Pending
                ? _traderLocalizationRegistry.GetLookupText(SystemLookupType.InstructionStatusReason, result.StatusReason, 69)
                : string.Empty;

            // When the error text is non-empty the action is "Failed". Otherwise it is the
            // comma-joined descriptions of the response's action types, for example two actions
            // give "A,B". With null or empty Actions it falls back to the sender's TradingAction
            // description. A failed status whose lookup returns an empty string takes the success
            // path.
            var resultedAction = string.IsNullOrEmpty(error)
                ? string.IsNullOrEmpty(result.Actions?.Select(e => e?.OrderActionType.GetDescription() ?? null).Join(","))
                    ? sender.TradingAction.GetDescription()
                    : result.Actions?.Select(e => e?.OrderActionType.GetDescription() ?? null).Join(",")
                : "Failed";

            // The message is built by the sender's override, not this instance's, so the passed
            // view model decides the message type.
            var analyticsMessage = sender.GetAnalytics(resultedAction);
            analyticsMessage.FailureReason = error;
            analyticsMessage.CreateDate = DataFormatter.ConvertToLocalTime(DateTime.UtcNow);
            // Null Actions give zero; otherwise ProfitAndLoss is summed over all actions.
            analyticsMessage.TransactionPnL = result.Actions?.Sum(e => e.ProfitAndLoss) ?? decimal.Zero;

            EventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(analyticsMessage);
        }
    }
}
