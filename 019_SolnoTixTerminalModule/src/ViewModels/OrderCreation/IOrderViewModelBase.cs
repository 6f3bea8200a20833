/*
 * Common contract for a single order in the order creation form: market, side, amount, trigger
 * price, quote, profile and knockout levels, plus validity and collapse state, each with a change
 * event. Orders go out through SubmitRequest or SubmitDmaRequest, which report success, error or
 * red card outcomes through callbacks rather than a returned value.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.TradingAdvisor;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public interface IOrderViewModelBase : IViewModelBase
    {
        ApiMarketInformationDTO Market { get; }

        bool IsValid { get; }

        bool IsCollapsed { get; }

        event EventHandler IsCollapsedChanged;

        string Name { get; }

        bool IsBuy { get; set; }

        decimal? Amount { get; set; }

        decimal? TriggerPrice { get; set; }

        PriceDTO Quote { get; set; }

        /// <summary>
        /// Must be raised when the validity of <see cref="IsValid"/>is changed.
        /// </summary>
        event EventHandler ValidityChanged;

        /// <summary>
        /// The regular path takes a request id and the DMA path does not; the DMA red card callback
        /// receives a DmaOrderResponseDTO instead.
        /// </summary>
        Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard);
        Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard);

        void OnMarketChanged();

        void AfterModelInitialized();

        Profile Profile { get; set; }

        TradingEventAction TradingAction { get; }

        decimal? KnockoutLevel { get; set; }

        decimal? KnockoutOpenPrice { get; set; }

        decimal? KnockoutClosePrice { get; set; }

        bool IsUpdateOrder { get; set; }

        int? PriceTolerance { get; set; }
    }
}
