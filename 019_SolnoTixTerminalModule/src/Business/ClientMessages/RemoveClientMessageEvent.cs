/*
 * Carries the client message to drop from the displayed list.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class RemoveClientMessageEvent : CiPubSubEvent<IClientMessage>
    {
    }
}
