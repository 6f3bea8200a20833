/*
 * Thread-safe store of the latest price per market that also tracks which markets changed.
 * SetPrice updates both the full map and a change map. GetPrices hands back the changes since its
 * previous call by swapping two dictionaries, so no copy is made.
 */
using System.Collections.Generic;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Quotes
{
    public class PriceStorage : IPriceStorage
    {
        private readonly object _lockObj = new object();
        private readonly Dictionary<int, PriceDTO> _prices = new Dictionary<int, PriceDTO>();
        private Dictionary<int, PriceDTO> _lastChanges = new Dictionary<int, PriceDTO>();
        private Dictionary<int, PriceDTO> _previousChanges = new Dictionary<int, PriceDTO>();

        public void SetPrice(PriceDTO priceDto)
        {
            lock (_lockObj)
            {
                _prices[priceDto.MarketId] = priceDto;
                _lastChanges[priceDto.MarketId] = priceDto;
            }
        }

        public Dictionary<int, PriceDTO> GetPrices()
        {
            Dictionary<int, PriceDTO> previousChanges;
            lock (_lockObj)
            {
                if (_lastChanges.Count == 0)
                {
                    // Null, not an empty dictionary, when nothing has changed since the last call.
                    return null;
                }

                // The returned dictionary is reused: the next GetPrices clears it and fills it
                // with new changes, so callers must finish with it before then. Example: after
                // SetPrice for markets 7, 7 and 9, this returns 7 with its second price and 9 with
                // its price, and an immediate second call returns null.
                Dictionary<int, PriceDTO> exchangeBuffer = _previousChanges;
                previousChanges = _previousChanges = _lastChanges;
                _lastChanges = exchangeBuffer;
                _lastChanges.Clear();
            }

            return previousChanges;
        }

        public PriceDTO GetPrice(int marketId)
        {
            lock (_lockObj)
            {
                return _prices.TryGetValue(marketId, out PriceDTO result) ? result : null;
            }
        }
    }
}
