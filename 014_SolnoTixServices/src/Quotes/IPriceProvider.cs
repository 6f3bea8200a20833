/*
 * Declares a per-market source of prices and status summaries, with each price either returned
 * directly or passed to a callback.
 */
using System;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;

namespace SolnoTix.Services.Quotes
{
    public interface IPriceProvider
    {
        PriceDTO GetPrice(int marketId);

        void GetPrice(int marketId, Action<PriceDTO> onPrice);

        MarketStatusSummary GetStatusSummary(int marketId);
    }
}
