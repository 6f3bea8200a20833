/*
 * Adds attached orders, order applicability and a hedge choice to the base order view model, with
 * events for applicability and hedge changes. CreateDto builds a typed stop/limit request for a
 * request id. This SubmitRequest overload sends such a request with success, error and red card
 * callbacks plus an analytics sender.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Enums;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public interface IOrderViewModel : IOrderViewModelBase
    {
        IAttachedOrdersViewModel AttachedOrders { get; }

        event EventHandler IsSelectedApplicabilityChanged;

        /// <summary>
        /// The new() constraint lets the method create any parameterless
        /// NewStopLimitOrderRequestDTO subtype.
        /// </summary>
        T CreateDto<T>(Guid requestId) where T : NewStopLimitOrderRequestDTO, new();

        Task SubmitRequest(Guid requestId, NewStopLimitOrderRequestDTO ocoOrderRequest, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard, AnalyticsOrderViewModel sender);

        /// <summary>
        /// Identifies whether Order is valid for selected applicability
        /// </summary>
        OrderApplicability SelectedApplicability { get; set; }

        event EventHandler HedgeChanged;

        /// <summary>
        /// Gets or sets whether hedge for a new position.
        /// </summary>
        bool IsHedgeSelected { get; set; }
    }
}
