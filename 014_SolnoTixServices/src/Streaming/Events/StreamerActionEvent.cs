/*
 * Defines an event type deriving from CiPubSubEvent with a StreamerAction payload and no members
 * of its own.
 */
using GALVENO.Services.CiPrism; 

namespace SolnoTix.Services.Streaming.Events
{
    public class StreamerActionEvent : CiPubSubEvent<StreamerAction>
    {
    }
}
