/*
 * Base for dealer confirmation dialogs that feeds the outcome of each trade call into a shared
 * dealer action tracker. The constructor makes this dialog the tracker's parent. Subclasses set
 * the expected result count, then report each response through an OnCommandCompleted overload or
 * each exception through OnSubmitError. These compute a failure flag, pass it to the tracker, and
 * on failure continue into the inherited error handling.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using Prism.Events;
using System;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public abstract class DealerConfirmationViewModel : ConfirmationViewModel
    {
        protected IDealerActionTracker DealerActionTracker { get; set; }
        protected IMarketsService MarketService { get; set; }

        protected DealerConfirmationViewModel(ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IDealerActionTracker dealerActionTracker,
            IMarketsService marketsService) 
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            DealerActionTracker = dealerActionTracker;
            DealerActionTracker.ParentDialog = this;
            MarketService = marketsService;
        }
        
        protected void SetExpectedResultCount(int count)
        {
            DealerActionTracker.SetExpectedResultCount(count);
        }

        protected void OnSubmitError(Exception exception)
        {
            OnSubmitError(exception.ToErrorDTO());
        }

        /// <summary>
        /// Records a failed result (true) on the tracker before the inherited error handling runs.
        /// </summary>
        protected override void OnSubmitError(ErrorDTO errorDto)
        {
            DealerActionTracker.ProcessResult(true);

            base.OnSubmitError(errorDto);
        }

        protected void OnCommandCompleted(ApiTradeOrderResponseDTO result)
        {
            // Pending (queued while the market is closed) counts as success, so only other non-success statuses are treated as
            // failures.
            var submitResult = (result.Status != InstructionStatus.Accepted) &&
                                (result.Status != InstructionStatus.Pending);

            DealerActionTracker.ProcessResult(submitResult);

            if (submitResult)
            {
                OnSubmitError(result);
            }
        }

        protected void OnCommandCompleted(CancelDmaOrderResponseDTO response)
        {
            var submitResult = !response.CancelSuccess;

            DealerActionTracker.ProcessResult(submitResult);

            if (submitResult)
            {
                // Wraps the rejection in an Error-status response so the shared error path can
                // show it. The message reads as the reason description followed by the reject
                // reason in parentheses.
                OnSubmitError(new ApiTradeOrderResponseDTO
                {
                    Status = InstructionStatus.Error,
                    ErrorMessage = response.StatusReasonDescription + " (" + response.CancelRejectReason + ")"
                });
            }
        }

        protected void OnCommandCompleted(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO result)
        {
            // This overload records the request and response pair via AddTradeResponse instead of
            // calling ProcessResult. It then raises an error for any status other than Accepted or
            // Pending.
            DealerActionTracker.AddTradeResponse(request, result);

            if ((result.Status != InstructionStatus.Accepted) &&
                (result.Status != InstructionStatus.Pending))
            {
                OnSubmitError(result);
            }
        }
    }
}
