/*
 * Captures a deal-ticket submission for analytics. The constructor reads direction, amount and
 * expiry from the main order model, and derives the stop, limit, partial, trailing and guaranteed
 * flags by checking the main model and the optional OCO model. CreateDate, TransactionPnL and
 * FailureReason are not set here and keep their defaults until assigned.
 * DealTicketSubmittedAnalyticsConverter turns the result into name/value pairs.
 */
using System;
using System.Linq;
using SolnoTix.Enums;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class DealTicketSubmittedAnalytics : EventAnalytics
    {
        public DealTicketSubmittedAnalytics(string label, AnalyticsScreen screen, OrderFormType orderType, ApiMarketInformationDTO market, SingleOrderViewModel model,
            SingleOrderViewModel ocoModel = null) : base("Submitted", label, AnalyticsCategory.DealTicket, screen)
        {
            Market = market;

            // Any model whose IsBuy is false is recorded as a Sell.
            Direction = model.IsBuy ? OrderDirection.Buy : OrderDirection.Sell;
            // A missing amount is recorded as 0.
            Amount = model.Amount.GetValueOrDefault();
            OrderType = orderType;

            // Only OrderViewModel carries an applicability. Any other SingleOrderViewModel leaves
            // it null.
            Applicability = (model as OrderViewModel)?.SelectedApplicability;

            // Each flag is true if either the main or the OCO model meets the condition.
            HasStops = CheckForCondition(e => e.AttachedOrders.TotalStopAmount > 0m, model, ocoModel);
            HasLimits = CheckForCondition(e => e.AttachedOrders.TotalLimitAmount > 0m, model, ocoModel);

            // Partial means attached stops cover part of the order but not all of it. For an
            // amount of 10, a stop total of 4 is partial, while a total of 10 or 0 is not.
            IsPartialStop = CheckForCondition(e => e.AttachedOrders.TotalStopAmount > 0m && e.AttachedOrders.TotalStopAmount < e.Amount,
                model, ocoModel);
            IsPartialLimit = CheckForCondition(e => e.AttachedOrders.TotalLimitAmount > 0m && e.AttachedOrders.TotalLimitAmount < e.Amount,
                model, ocoModel);

            // A model counts here if any of its attached orders has a non-null stop marked
            // trailing (or guaranteed, on the next line).
            HasTrailingStops = CheckForCondition(m => m.AttachedOrders.Models.Any(e => e.StopModel != null && e.StopModel.IsTrailing), model, ocoModel);
            HasGuaranteedStops = CheckForCondition(m => m.AttachedOrders.Models.Any(e => e.StopModel != null && e.StopModel.IsGuaranteed), model, ocoModel);
        }

        /// <summary>
        /// Null entries are skipped, so an omitted OCO model never affects the result.
        /// </summary>
        private static bool CheckForCondition(Func<SingleOrderViewModel, bool> condition, params SingleOrderViewModel[] models)
        {
            return models.Any(model => model != null && condition(model));
        }

        public DateTime CreateDate { get; set; }
        public OrderDirection Direction { get; }
        public decimal Amount { get; }
        public bool HasStops { get; }
        public bool HasLimits { get; }
        public OrderFormType OrderType { get; }
        public OrderApplicability? Applicability { get; }
        public bool HasTrailingStops { get; }
        public bool HasGuaranteedStops { get; }
        public bool IsPartialStop { get; }
        public bool IsPartialLimit { get; }
        /// <summary>
        /// Derived from FailureReason, so assigning a non-empty reason is what marks the event as
        /// failed.
        /// </summary>
        public bool IsFailed => !string.IsNullOrEmpty(FailureReason);
        public decimal TransactionPnL { get; set; }

        public string FailureReason { get; set; }

        public ApiMarketInformationDTO Market { get; }
    }
}
