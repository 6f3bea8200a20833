/*
 * Prism aggregator event with a StopLimitOrderChangeEventArgs payload, published by
 * OrderHandlerBase.RaiseOrderChanged.
 */
namespace SolnoTix.TerminalModule.Business.Events
{
    using SolnoTix.TerminalModule.Business.Events.Arguments;

    using Microsoft.Practices.Prism.Events;
    using SolnoTix.Services.Events;

    public class StopLimitOrderChangedEvent : CompositePresentationEvent<StopLimitOrderChangeEventArgs>
    {
    }
}
