/*
 * Signals that activity lists were reloaded; the payload type is object.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class ActivityListsReloadedEvent : CiPubSubEvent<object>
    {
    }
}
