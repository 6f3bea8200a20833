/*
 * Holds the stop and limit models attached to a parent order or position, together with side,
 * parent trigger price and amount, and stop and limit amount totals. SetIfDone loads existing
 * if-done orders, with an optional attached order id and price. The Create methods turn the models
 * back into request DTOs in gateway, NFA, knockout or API form. Collapse changes surface through
 * IsCollapsedChanged, which RaiseCollapsedChanged triggers.
 */
using IxneDor.Collections;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public interface IAttachedOrdersViewModel : IViewModelBase
    {
        event System.EventHandler IsCollapsedChanged;

        bool IsAddStopLimitButtonVisible { get; }

        bool IsBuy { get; }

        bool IsCollapsed { get; set; }

        bool IsExpanderButtonHidden { get; set; }

        bool IsPositionOrders { get; }

        bool IsRemoveAllButtonVisible { get; }

        decimal? ParentTriggerPrice { get; set; }

        decimal? ParentAmount { get; }

        decimal? PriceForDistanceAway { get; set; }

        decimal TotalLimitAmount { get; }

        decimal TotalStopAmount { get; }

        string Title { get; }

        IObservableCollection<StopLimitViewModel> Models { get; }

        GatewayIfDoneDTO[] CreateGatewayIfDone();

        GatewayIfDoneDTO[] CreateNfaGatewayIfDone();

        GatewayIfDoneDTO[] CreateKnockoutGatewayIfDone(KnockoutOrderViewModel model);

        ApiIfDoneDTO[] CreateApiIfDone();

        void SetIfDone(SolnoTix.Interfaces.IIfDone[] ifDone, int? attachedOrderId, decimal? attachedOrderPrice);

        void RaiseCollapsedChanged();

        void UpdateStopLimitAmounts();

        void OnPriceChanged(PriceDTO price);
    }
}
