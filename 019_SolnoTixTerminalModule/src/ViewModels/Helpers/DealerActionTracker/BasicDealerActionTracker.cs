/*
 * Tracks the outcome of a batch of trade orders sent from a dialog. SetPendingResultCount starts a
 * batch by setting how many results to expect and marking the dialog busy. Results arrive either
 * from subclass code handling immediate responses or from OrderChangedEvent updates for orders
 * parked as pending. Each result goes through IncrementResultCount. When the count reaches the
 * expected total with no errors, OnSuccess runs. Subclasses own the pending-order store and decide
 * which order updates count as declined.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.Events;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.Services.Events;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;
using IxneDor.Monads;
using System.Collections.Generic;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Enums;
using IxneDor.Helpers;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using IxneDor.Collections;

namespace SolnoTix.TerminalModule.ViewModels.Helpers.DealerActionTracker
{
    public abstract class BasicDealerActionTracker : IDealerActionTracker
    {
        private const string RedCarMessageKey = "DealerActionTracker_AmalgamatedRejectedMessage";
        /// <summary>
        /// Only order updates with one of these statuses are matched against pending orders. Every
        /// other status is ignored.
        /// </summary>
        protected static readonly OrderStatus[] ExpectedTradeStatuses = new OrderStatus[] { OrderStatus.Accepted, OrderStatus.PendingApproval, OrderStatus.RejectedByDealer, OrderStatus.WaitingQuoteConfirmation, OrderStatus.Rejected };

        private readonly IEventAggregator _eventAggregator;
        private readonly IInteractionService _interactionService;
        private readonly IAsyncViewModel _parentDialog;
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// These three counters are shared by the immediate-response path and the event path. They
        /// are reset only by SetPendingResultCount when a parent dialog exists.
        /// </summary>
        private int _pendingResultCount = 0;
        private int _errorCount = 0;
        private int _resultCount = 0;

        public abstract void AddTradeResponse(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response);
        protected abstract ICollection<ApiTradeOrderResponseDTO> GetPendingOrders();
        protected abstract void ClearPendingOrders();
        protected abstract void RemovePendingOrder(ApiTradeOrderResponseDTO order);
        protected abstract bool IsOrderDeclined(OrderDTO order);

        public Action OnSuccess { get; set; }

        protected BasicDealerActionTracker(IEventAggregator eventAggregator, IInteractionService interactionService, IAsyncViewModel parentDialog, ILocalizationRegistry localizationRegistry)
        {
            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");

            if (interactionService == null)
                throw new ArgumentNullException("interactionService");

            if (localizationRegistry == null)
                throw new ArgumentNullException("localizationRegistry");

            _eventAggregator = eventAggregator;
            _interactionService = interactionService;
            _parentDialog = parentDialog;
            _localizationRegistry = localizationRegistry;
            // The handler is marshalled to the UI thread, where it may touch the dialog's busy
            // state and error display.
            _eventAggregator.GetEvent<OrderChangedEvent>().Subscribe(OnOrderChanged, ThreadOption.UIThread);

            // By default a fully successful batch closes the parent dialog with a true result.
            // Callers may replace this action.
            OnSuccess = new Action(() => _parentDialog.Do(e => e.DialogResult = true));
        }

        /// <summary>
        /// Pending orders are cleared even without a parent dialog. In that case the counters keep
        /// their earlier values.
        /// </summary>
        public void SetPendingResultCount(int expectedResultCount)
        {
            ClearPendingOrders();

            if (_parentDialog == null)
                return;

            _parentDialog.IsBusy = true;
            _errorCount = 0;
            _resultCount = 0;
            _pendingResultCount = expectedResultCount;
        }

        /// <summary>
        /// For example, with an expected count of 3 and results of success, error and success, the
        /// third call finds _errorCount at 1, so OnSuccess is not called. Calls made before the
        /// target is reached only count.
        /// </summary>
        public void IncrementResultCount(bool isError = false)
        {
            _resultCount++;

            if (isError)
                _errorCount++;

            if (_resultCount < _pendingResultCount)
                return;

            if (_errorCount == 0)
                OnSuccess();
        }

        /// <summary>
        /// Runs for every order change. It acts only when the order is one this tracker parked as
        /// pending.
        /// </summary>
        private void OnOrderChanged(OrderDTO obj)
        {
            if (!ExpectedTradeStatuses.Contains(obj.Status))
                return;

            var currentWaitingOrders = GetPendingOrders();

            if (currentWaitingOrders.Count == 0)
                return;

            var souceOrder = currentWaitingOrders.FirstOrDefault(p => p.OrderId == obj.OrderId);

            if (souceOrder == null)
                return;

            // A plain Rejected status also raises a red-card notification with a localized
            // message. A missing key does not throw here.
            if (obj.Status == OrderStatus.Rejected)
            {
                var response = new ApiTradeOrderResponseDTO() { ErrorMessage = _localizationRegistry.CurrentProvider.GetString(RedCarMessageKey, throwExceptionOnMissingKey: false), Status = InstructionStatus.SubmittedToDealer };
                SendRedCardNotification(response);
            }

            // Removed before counting, so a repeated update for the same order finds no match and
            // is not counted twice.
            RemovePendingOrder(souceOrder);

            var hasError = IsOrderDeclined(obj);
            // A Rejected status always counts as an error, whatever IsOrderDeclined returns.
            // Declined orders also count as errors.
            IncrementResultCount(hasError || obj.Status == OrderStatus.Rejected);

            if (hasError && _parentDialog != null)
                ((AsyncDialogViewModel)_parentDialog).ShowError(new OrderDeclainedMessage(obj.ReasonId));
        }

        protected void ShowQuoteConfirmationDialog(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response, QuoteDTO quote)
        {
            _interactionService.ShowAsyncDialog<QuoteConfirmationView, QuoteConfirmationViewModel>(
                model =>
                {
                    model.Initialize(request, response, quote);
                }, false);
        }

        /// <summary>
        /// Published through the event aggregator so other subscribers can show the rejection, not
        /// only this dialog.
        /// </summary>
        private void SendRedCardNotification(ApiTradeOrderResponseDTO response)
        {
            var message = new RedCardMessage() { Response = response };
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(message);
        }
    }
}
