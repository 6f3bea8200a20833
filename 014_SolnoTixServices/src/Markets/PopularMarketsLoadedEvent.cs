/*
 * Prism aggregator event for when popular markets have loaded, with a plain EventArgs payload.
 */
namespace SolnoTix.Services.Markets
{
    using System;

    using Microsoft.Practices.Prism.Events;

    public class PopularMarketsLoadedEvent : CompositePresentationEvent<EventArgs>
    {
    }
}
