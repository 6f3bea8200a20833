/*
 * Builds order view models in three ways: a new order of a chosen form type, a model for an
 * existing position, or a model for an existing pending order. The last two take an optional
 * attached order id and price. All three take a market, a quote and form settings.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Dialogs;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public interface IOrderViewModelFactory
    {
        IOrderViewModelBase Create(OrderFormType selectedOrderType, ApiMarketInformationDTO market, PriceDTO quote, bool isBuy, Origin origin, OrderFormSettings settings, ITradeDialogViewModel model);

        IOrderViewModelBase CreatePosition(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice, bool isAmalgamated, ApiMarketInformationDTO market, PriceDTO quote, OrderFormSettings settings);

        IOrderViewModelBase CreatePendingOrder(PendingOrder order, int? attachedOrderId, decimal? attachedOrderPrice, ApiMarketInformationDTO market, PriceDTO quote,
            OrderFormSettings settings);
    }
}
