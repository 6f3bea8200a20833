/*
 * Declares processing of plain or DMA order DTOs, each call returning a bool.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio.OrderHandlers
{
    public interface IOrderHandler
    {
        bool Process(OrderDTO order);
        bool Process(DmaOrderDTO order);
    }
}
