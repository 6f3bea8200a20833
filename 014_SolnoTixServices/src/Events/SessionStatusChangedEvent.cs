/*
 * Pub/sub event for session status transitions. Its args carry the old and new SessionStatus, set
 * once in the constructor and read-only outside the class; AppCenterService switches on the new
 * one.
 */
using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.SessionManagement;

namespace SolnoTix.Services.Events
{
    public class SessionStatusChangedEvent : CiPubSubEvent<SessionStatusChangedEventArgs>
    {
    }

    public class SessionStatusChangedEventArgs : EventArgs
    {
        public SessionStatus OldStatus { get; private set; }
        public SessionStatus NewStatus { get; private set; }

        public SessionStatusChangedEventArgs(SessionStatus oldStatus, SessionStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }
    }
}
