/*
 * Prism event with an EventArgs payload, published when the indicator quick list is replaced.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using Prism.Events;

    public class IndicatorQuickListChangedEvent : PubSubEvent<EventArgs>
    {
    }
}
