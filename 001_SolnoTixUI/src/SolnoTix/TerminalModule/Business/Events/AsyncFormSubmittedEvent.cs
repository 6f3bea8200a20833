/*
 * Pub-sub event with plain EventArgs, published when an asynchronous dialog form is submitted.
 */
namespace SolnoTix.TerminalModule.Business.Events
{
    using System;
    using GALVENO.Services.CiPrism;

    public class AsyncFormSubmittedEvent : CiPubSubEvent<EventArgs>
    {
    }
}
