/*
 * Extends the base collection for open positions. It adds lookup by integer order id, returning
 * the base position type, and predicate counting. A bulk update takes trade-order DTOs, an
 * initial-read flag and market information keyed by int, and order cancellations can be recorded
 * from an order DTO.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Services.Portfolio
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IOpenPositionCollection : ICollectionBase<OpenPosition>
    {
        OpenPositionBase Find(int orderId);
        int Count(System.Func<OpenPosition, bool> predicate);

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "dtos")]
        void UpdatePositions(ApiTradeOrderDTO[] positionsDto, bool initialRead, Dictionary<int, ApiMarketInformationDTO> markets);

        void AddCancellation(OrderDTO order);
    }
}
