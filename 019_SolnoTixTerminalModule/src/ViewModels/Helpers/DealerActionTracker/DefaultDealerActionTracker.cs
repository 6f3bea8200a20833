using System;
using Microsoft.Practices.Prism.Events;
using GALVENO.UI.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects.Responses;
using System.Collections.Generic;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;

namespace SolnoTix.TerminalModule.ViewModels.Helpers.DealerActionTracker
{
    /// <summary>
    /// Default tracker that keeps pending-approval orders in a list and treats only
    /// RejectedByDealer as a declined order. Immediate responses are counted at once. Responses
    /// waiting for approval are parked until the base class matches an order update to them.
    /// </summary>
    public class DefaultDealerActionTracker : BasicDealerActionTracker
    {
        private readonly List<ApiTradeOrderResponseDTO> _ordersPendingForApproval = new List<ApiTradeOrderResponseDTO>();

        public DefaultDealerActionTracker(IEventAggregator eventAggregator, IInteractionService interactionService, IAsyncViewModel parentDialog, ILocalizationRegistry localizationRegistry)
            : base(eventAggregator, interactionService, parentDialog, localizationRegistry)
        {
        }

        public override void AddTradeResponse(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response)
        {
            if (response == null)
                throw new ArgumentNullException("response");

            // Any non-Success status counts as a result right away. It counts as an error unless
            // the status is SuccessWithWarnings.
            if (response.Status != InstructionStatus.Success)
            {
                IncrementResultCount(response.Status != InstructionStatus.SuccessWithWarnings);
                return;
            }

            // Parked and not counted here. The result is counted later when an order update with
            // the same OrderId arrives.
            if (response.IsWaitingApproval)
            {
                _ordersPendingForApproval.Add(response);
                return;
            }

            // Counted as a success before the quote confirmation dialog opens. No quote is passed,
            // so the dialog receives null for it.
            if (response.IsWaitingQuote)
            {
                IncrementResultCount();
                ShowQuoteConfirmationDialog(request, response, null);
                return;
            }

            IncrementResultCount();
        }

        protected override ICollection<ApiTradeOrderResponseDTO> GetPendingOrders()
        {
            return _ordersPendingForApproval;
        }

        protected override void ClearPendingOrders()
        {
            _ordersPendingForApproval.Clear();
        }

        protected override void RemovePendingOrder(ApiTradeOrderResponseDTO order)
        {
            _ordersPendingForApproval.Remove(order);
        }

        /// <summary>
        /// Only RejectedByDealer counts here. The base class separately counts a plain Rejected
        /// status as an error.
        /// </summary>
        protected override bool IsOrderDeclined(OrderDTO order)
        {
            return order.Status == OrderStatus.RejectedByDealer;
        }
    }
}
