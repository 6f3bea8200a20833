/*
 * Tracks responses to dealer actions for a trade dialog. The caller sets the expected result
 * count, reports each result with an error flag, and adds standard and DMA order responses.
 * OnSuccess holds an action, and ParentDialog can only be set.
 */
using System;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.TerminalModule.ViewModels.Dialogs;

namespace SolnoTix.TerminalModule.ViewModels.Helpers
{
    public interface IDealerActionTracker
    {
        Action OnSuccess { get; set; }
        ITradeDialogViewModel ParentDialog { set; }
        void SetExpectedResultCount(int count);
        void ProcessResult(bool isError);
        void AddTradeResponse(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response);
        void AddDmaTradeResponse(DmaOrderResponseDTO response);
    }
}
