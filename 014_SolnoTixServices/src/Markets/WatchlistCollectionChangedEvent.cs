/*
 * Prism event that WatchlistService publishes, with empty arguments, whenever its watchlist
 * collection changes.
 */
using GALVENO.Services.CiPrism;
using System;

namespace SolnoTix.Services.Markets
{
    public class WatchlistCollectionChangedEvent : CiPubSubEvent<EventArgs>
    { }
}
