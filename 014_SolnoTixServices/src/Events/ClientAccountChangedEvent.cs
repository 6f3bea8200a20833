/*
 * Pub/sub event with plain EventArgs, raised when the client account changes.
 */
using System;
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Events
{
    public class ClientAccountChangedEvent : CiPubSubEvent<EventArgs>
    {}
}
