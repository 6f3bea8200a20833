/*
 * Keeps a list of at most ten recent chart entries in a user-data text file and announces each
 * change. ListAll reads and deserializes the file on every call, and nothing is cached.
 * AddOrUpdate reads the list through ListAll and merges the new item in. It then sorts newest
 * first, truncates, and writes the whole list back. Last, it publishes the saved array through
 * ChartWindowHistoryChangedEvent, so subscribers get exactly what was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Helpers;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using Prism.Events;

namespace SolnoTix.Charts.Services.ChartHistory
{
    /// <summary>
    /// Represents a chart window history service.
    /// </summary>
    public class ChartWindowHistoryService : IChartWindowHistoryService
    {
        internal const string ChartHistoryFileName = "ChartHistory";

        internal const int MaxItemCount = 10;

        private readonly IStorageService _storageService;

        private readonly IEventAggregator _eventAggregator;

        public ChartWindowHistoryService(IStorageService storageService, IEventAggregator eventAggregator)
        {
            if (storageService == null)
            {
                throw new ArgumentNullException(nameof(storageService));
            }
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            _storageService = storageService;
            _eventAggregator = eventAggregator;
        }

        public IEnumerable<ChartHistoryItem> ListAll()
        {
            var chartHistory = _storageService.LoadText(ChartHistoryFileName, FolderType.UserData);
            if (string.IsNullOrEmpty(chartHistory))
            {
                return Enumerable.Empty<ChartHistoryItem>();
            }

            // If deserialization yields null, the result is an empty sequence, the same as for an
            // absent or empty text.
            var items = chartHistory.ToObject<ChartHistoryItem[]>();
            return items ?? Enumerable.Empty<ChartHistoryItem>();
        }

        public void AddOrUpdate(ChartHistoryItem item)
        {
            var items = ListAll().ToList();

            // Entries match on interval, market id, span and price type only. Re-adding the same
            // chart refreshes its period type and date instead of adding a duplicate, and the
            // stored MarketName is kept.
            var relatedItem = items.Where(historyItem =>
                historyItem.Interval == item.Interval &&
                historyItem.MarketId == item.MarketId &&
                historyItem.Span == item.Span &&
                historyItem.PriceType == item.PriceType)
                .FirstOrDefault();
            if (relatedItem == null)
            {
                items.Add(item);

                relatedItem = item;
            }

            relatedItem.PeriodType = item.PeriodType;
            relatedItem.CreationDate = item.CreationDate;

            // Example: ten stored items plus one new unmatched item make eleven, sorted by
            // CreationDate descending, and the oldest is dropped. A new item dated before all ten
            // is the one dropped, though the event still fires.
            var updatedItems = items
                .OrderByDescending(p => p.CreationDate)
                .Take(MaxItemCount)
                .ToArray();
            
            _storageService.SaveText(
                ChartHistoryFileName,
                FolderType.UserData,
                updatedItems.ToXml());

            _eventAggregator.GetEvent<ChartWindowHistoryChangedEvent>().Publish(updatedItems);
        }
    }
}
