/*
 * Builds pending order view models asynchronously, with one overload for regular orders and one
 * for DMA orders, each given the grid model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolnoTix.Services.Portfolio.PendingOrders;
using GALVENO.UI.ViewModels.Panels;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public interface IPendingOrdersFactory
    {
        Task<IEnumerable<PendingOrderViewModelBase>> Build(PendingOrder[] orders,GridModel grid);

        Task<IEnumerable<PendingOrderViewModelBase>> Build(DmaPendingOrder[] dmaOrders,GridModel grid);
    }
}
