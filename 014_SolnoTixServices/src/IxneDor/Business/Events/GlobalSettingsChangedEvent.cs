/*
 * Prism aggregator event that signals a global settings change, with a plain EventArgs payload.
 */
namespace IxneDor.Business.Events
{
    using System;

    using Microsoft.Practices.Prism.Events;

    public class GlobalSettingsChangedEvent : CompositePresentationEvent<EventArgs>
    {
    }
}
