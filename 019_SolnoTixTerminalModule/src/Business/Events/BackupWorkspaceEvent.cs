/*
 * Requests a workspace backup; it carries an untyped object payload.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class BackupWorkspaceEvent : CiPubSubEvent<object>
    {
    }
}
