/*
 * Built on Prism's PubSubEvent directly, unlike the CiPubSubEvent events here; payload is plain
 * EventArgs.
 */
using System;
using Prism.Events;

namespace SolnoTix.Services.Events
{
    public class NewsChangedEvent : PubSubEvent<EventArgs>
    {
    }
}
