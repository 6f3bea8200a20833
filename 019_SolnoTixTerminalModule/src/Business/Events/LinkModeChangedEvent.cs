/*
 * Announces a change of link mode; the payload carries the object that raised it and whether the
 * mode is now enabled.
 */
using System;
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class LinkModeChangedEventArgs : EventArgs
    {
        public object Sender { get; }

        public bool Enabled { get; }

        public LinkModeChangedEventArgs(object sender, bool enabled)
        {
            Sender = sender;
            Enabled = enabled;
        }
    }

    public class LinkModeChangedEvent : CiPubSubEvent<LinkModeChangedEventArgs>
    {
    }
}
