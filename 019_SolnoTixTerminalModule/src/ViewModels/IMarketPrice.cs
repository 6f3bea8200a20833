/*
 * Live market price with change notifications: bid, offer, spread, high, low and tick time.
 * Change, change percentage, delta and volatility are nullable, so they can be absent, and bid and
 * offer each have their own price model.
 */
using System;
using System.ComponentModel;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels
{
    public interface IMarketPrice : INotifyPropertyChanged
    {
        decimal Bid { get; }
        decimal Offer { get; }
        decimal? Change { get; }
        decimal? ChangePercentage { get; }
        decimal? Delta { get; }
        decimal? Volatility { get; }
        decimal Spread { get; }
        DateTime TickDate { get; }
        decimal High { get; }
        decimal Low { get; }
        PriceViewModel BidModel { get; }
        PriceViewModel OfferModel { get; }
    }
}
