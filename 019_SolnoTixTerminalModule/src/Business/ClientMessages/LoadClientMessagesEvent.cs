/*
 * Requests the client-messages dialog; its object payload is not used.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class LoadClientMessagesEvent : CiPubSubEvent<object>
    {
    }
}
