/*
 * Counts the results of a batch of trade requests sent from a trade dialog, and closes the dialog
 * once every expected result has arrived with no error. SetExpectedResultCount starts a batch.
 * AddTradeResponse and AddDmaTradeResponse sort each server response into success or error and
 * feed ProcessResult, which counts results and calls OnSuccess. Orders held for approval are not
 * counted when their response arrives but later, when OnOrderChanged sees their status change.
 */
namespace SolnoTix.TerminalModule.ViewModels.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using SolnoTix.Services.DataObjects.Requests;
	using SolnoTix.Services.DataObjects.Responses;
	using SolnoTix.Services.Enums;
	using SolnoTix.Services.Events;
	using SolnoTix.Services.Notifications.Messages;
	using SolnoTix.Services.Queues.Mappers.DataObjects;
	using SolnoTix.Services.Streaming.Events;
	using SolnoTix.TerminalModule.Business.Notifications.Messages;
	using SolnoTix.TerminalModule.ViewModels.Dialogs;
	using SolnoTix.TerminalModule.Views;

	using global::IxneDor.Interfaces.Localization;
	using global::IxneDor.Monads;
	using global::GALVENO.Services.Localization;
	using global::GALVENO.UI.Interfaces;

	using Prism.Events;

	public interface IDealerActionTracker
	{
		Action OnSuccess { get; set; }

		ITradeDialogViewModel ParentDialog { set; }

		void SetExpectedResultCount(int count);

		void ProcessResult(bool isError = false);

		void AddTradeResponse(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response);

		void AddDmaTradeResponse(DmaOrderResponseDTO response);
	}

	public class DealerActionTracker : LocalizableObject, IDealerActionTracker
	{
		#region Fields

		/// <summary>
		/// Message key
		/// </summary>
		private const string RedCarMessageKey = "DealerActionTracker_AmalgamatedRejectedMessage";

		/// <summary>
		/// Order statuses that settle an order held for approval; OnOrderChanged ignores any other
		/// status, so such an order stays uncounted until one of these arrives.
		/// </summary>
		private static readonly OrderStatus[] ExpectedTradeStatuses = new[]
			                                                              {
				                                                              OrderStatus.Pending,
				                                                              OrderStatus.Accepted,
				                                                              OrderStatus.Rejected,
				                                                              OrderStatus.RedCard
			                                                              };

		private readonly IEventAggregator eventAggregator;

		private readonly IInteractionService interactionService;

		/// <summary>
		/// Expected count of results.
		/// </summary>
		private int expectedResultCount;

		/// <summary>
		/// If the result is error.
		/// </summary>
		private bool hasError;

		/// <summary>
		/// Actual count of results.
		/// </summary>
		private int resultCount;

		#endregion

		#region Public Properties

		public Action OnSuccess { get; set; }

		public ITradeDialogViewModel ParentDialog { private get; set; }

		internal List<int> OrdersWaitingForApproval { get; } = new List<int>();

		#endregion

		#region Constructors

		public DealerActionTracker(IEventAggregator eventAggregator, IInteractionService interactionService, ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
			if (interactionService == null)
			{
				throw new ArgumentNullException(nameof(interactionService));
			}

			this.eventAggregator = eventAggregator;
			this.interactionService = interactionService;
			// Subscribed with ThreadOption.UIThread, so OnOrderChanged touches the dialog and the
			// shared counters on the UI thread.
			eventAggregator.GetEvent<OrderChangedEvent>().Subscribe(this.OnOrderChanged, ThreadOption.UIThread);
			// By default, success closes the parent dialog; callers can replace this action
			// through the public OnSuccess property.
			this.OnSuccess = this.OnSuccessImpl;
		}

		#endregion

		#region Public Methods and Operators

		public void SetExpectedResultCount(int count)
		{
			this.OrdersWaitingForApproval.Clear();

			// Without a parent dialog only the waiting list is cleared; the counters and error
			// flag keep their previous values.
			if (this.ParentDialog == null)
			{
				return;
			}

			this.ParentDialog.IsBusy = true;
			this.hasError = false;
			this.resultCount = 0;
			this.expectedResultCount = count;
		}

		/// <summary>
		///     If some response received
		/// </summary>
		/// <param name="isError">error or not</param>
		public void ProcessResult(bool isError = false)
		{
			// Every call counts, and an error stays set until the next SetExpectedResultCount.
			// Example: with 2 expected, the first success gives 1 of 2 and nothing happens; the
			// second gives 2 of 2 and calls OnSuccess. If either was an error, OnSuccess is not
			// called for the batch.
			this.resultCount++;
			if (isError)
			{
				this.hasError = true;
			}

			if (this.resultCount >= this.expectedResultCount && !this.hasError)
			{
				this.OnSuccess();
			}
		}

		/// <summary>
		/// Adds the trade response.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="response"/> is <see langword="null" />.</exception>
		public void AddTradeResponse(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response)
		{
			if (response == null)
			{
				throw new ArgumentNullException(nameof(response));
			}

			if (response.Status != InstructionStatus.Accepted)
			{
				// Any status other than Accepted is counted here; YellowCard counts as a success,
				// every other status as an error.
				this.ProcessResult(response.Status != InstructionStatus.YellowCard);

				return;
			}

			var order = response.Orders?.FirstOrDefault();
			// If the first order of an accepted request came back cancelled for a reason in
			// OrderReasons.MarketIsDma, that reason is published and the response still counts as
			// a success.
			if (order != null && order.Status == OrderStatus.Cancelled && OrderReasons.MarketIsDma.Contains(order.StatusReason))
			{
				this.eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(new OrderReasonsMessage { Reason = order.StatusReason });
				this.ProcessResult();
				return;
			}

			if (response.IsWaitingApproval)
			{
				// This response is not counted now; OnOrderChanged counts it when the order's
				// status changes.
				this.OrdersWaitingForApproval.Add(response.OrderId);
				return;
			}

			if (response.IsWaitingQuote)
			{
				// The quote confirmation is shown asynchronously, and the response counts as a
				// success right away without waiting for that dialog.
				this.interactionService.ShowAsyncDialog<QuoteConfirmationView, QuoteConfirmationViewModel>(
					model => model.Initialize(request, response, null));
			}

			this.ProcessResult();
		}

		/// <summary>
		///     Adds the dma trade response.
		/// </summary>
		/// <param name="response"> The response. </param>
		/// <exception cref="System.ArgumentNullException"> <paramref name="response" /> is <see langword="null" />. </exception>
		public void AddDmaTradeResponse(DmaOrderResponseDTO response)
		{
			if (response == null)
			{
				throw new ArgumentNullException(nameof(response));
			}

			// Only a successful response with StatusReasonId 1 counts as a success and publishes
			// reason 178; every other response counts as an error.
			if (response.Success && response.StatusReasonId == 1)
			{
				this.eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(new OrderReasonsMessage { Reason = 178 });
				this.ProcessResult();
			}
			else
			{
				this.ProcessResult(true);
			}
		}

		#endregion

		#region Methods

		private void OnSuccessImpl()
		{
			this.ParentDialog.Do(e => e.DialogResult = true);
		}

		private void OnOrderChanged(OrderDTO dto)
		{
			// Skips statuses outside ExpectedTradeStatuses and orders not held for approval,
			// including a repeat event for an order already removed.
			if (!ExpectedTradeStatuses.Contains(dto.Status) || !this.OrdersWaitingForApproval.Contains(dto.OrderId))
			{
				return;
			}

			if (dto.Status == OrderStatus.RedCard)
			{
				this.eventAggregator.SendRedCardNotification(new ApiTradeOrderResponseDTO { ErrorMessage = this.GetString(RedCarMessageKey), Status = InstructionStatus.Error });
			}

			this.OrdersWaitingForApproval.Remove(dto.OrderId);

			// Pending and Accepted count as successes, Rejected and RedCard as errors; only
			// Rejected also shows the declined message with the order's ReasonId.
			var hasError = dto.Status == OrderStatus.Rejected;

			this.ProcessResult(hasError || dto.Status == OrderStatus.RedCard);
			if (hasError)
			{
				this.ParentDialog?.ShowError(new OrderDeclinedMessage(dto.ReasonId));
			}
		}
		#endregion
	}
}
