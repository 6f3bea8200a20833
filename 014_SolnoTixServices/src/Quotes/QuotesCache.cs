/*
 * Keeps the latest quotes by QuoteId in a concurrent dictionary. Start subscribes to quote,
 * session status and local time events, and Stop unsubscribes the same handlers. A quote with a
 * known id updates the cached entry in place, which publishes CachedQuoteChangedEvent. A new id is
 * added without any event. On each local time event, entries not received or updated for more than
 * 60 seconds are dropped, and all entries are dropped on logout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces;
using GALVENO.Services.Time;
using SolnoTix.Services.Events;
using SolnoTix.Services.Streaming.Events;
using Prism.Events;

namespace SolnoTix.Services.Quotes
{
    public class CachedQuote
    {
        private readonly IEventAggregator _eventAggregator;

        public CachedQuote(Queues.Mappers.DataObjects.QuoteDTO quote, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            Quote = quote;
            ReceiptTime = DateTimeOffset.UtcNow;
        }

        public Queues.Mappers.DataObjects.QuoteDTO Quote { get; }

        public DateTimeOffset ReceiptTime { get; private set; }

        public bool IsValid
        {
            // The age is counted from construction or from the last Update. A quote received at
            // 12:00:00 stays valid through 12:01:00 and is removed on the first time event after
            // that.
            get => (DateTimeOffset.UtcNow - ReceiptTime.UtcDateTime).TotalSeconds <= 60;
        }

        /// <summary>
        /// Copies only the status, approval time, prices and adjusts onto the existing QuoteDTO, so
        /// holders of that object see the change. Resetting ReceiptTime restarts the 60-second
        /// window.
        /// </summary>
        public void Update(Queues.Mappers.DataObjects.QuoteDTO quoteDTO)
        {
            Quote.StatusId = quoteDTO.StatusId;
            Quote.ApprovalDateTimeUTC = quoteDTO.ApprovalDateTimeUTC;
            Quote.BidAdjust = quoteDTO.BidAdjust;
            Quote.BidPrice = quoteDTO.BidPrice;
            Quote.OfferAdjust = quoteDTO.OfferAdjust;
            Quote.OfferPrice = quoteDTO.OfferPrice;
            ReceiptTime = DateTimeOffset.UtcNow;

            // The event carries the same cached instance, not the incoming DTO.
            _eventAggregator.GetEvent<CachedQuoteChangedEvent>().Publish(Quote);
        }

        public override string ToString()
        {
            return $"QuoteId:{Quote.QuoteId}, MarketId:{Quote.MarketId}, OrderId{Quote.QuoteId}";
        }
    }

    public class CachedQuoteChangedEvent : PubSubEvent<Queues.Mappers.DataObjects.QuoteDTO>
    {
    }

    public class QuotesCache : IRunnable, IQuotesCache
    {
        private readonly IEventAggregator _eventAggregator;

        public ConcurrentDictionary<int, CachedQuote> QuotesDictionary { get; private set; }

        public QuotesCache(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            QuotesDictionary = new ConcurrentDictionary<int, CachedQuote>();
        }

        private void OnQuoteReceived(Queues.Mappers.DataObjects.QuoteDTO quote)
        {
            // An id that is already cached goes through Update and raises the change event; a new
            // id is only stored.
            if (QuotesDictionary.ContainsKey(quote.QuoteId))
            {
                QuotesDictionary[quote.QuoteId].Update(quote);
            }
            else
            {
                QuotesDictionary.TryAdd(quote.QuoteId, new CachedQuote(quote, _eventAggregator));
            }
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            if (args.NewStatus == SessionManagement.SessionStatus.LoggedOut)
            {
                // Logging out empties the cache, so quotes from one session never outlive it.
                QuotesDictionary.Clear();
            }
        }

        private void OnLocalTimeChanged(DateTime obj)
        {
            // The expired ids are copied into an array first, and removal happens afterwards in
            // the loop.
            var deadQuotesIds = QuotesDictionary.Values.Where(s => !s.IsValid).Select(q => q.Quote.QuoteId).ToArray();
            foreach (int i in deadQuotesIds)
            {
                CachedQuote quoteForRemoval;
                // The removed entry is discarded; an id that is already gone just makes TryRemove
                // return false.
                QuotesDictionary.TryRemove(i, out quoteForRemoval);
            }
        }

        public void Start()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
            _eventAggregator.GetEvent<QuoteReceivedEvent>().Subscribe(OnQuoteReceived);
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            _eventAggregator.GetEvent<QuoteReceivedEvent>().Unsubscribe(OnQuoteReceived);
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChanged);
        }
    }
}
