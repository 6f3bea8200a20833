/*
 * Requests restoring a workspace from the WorkspaceShortcutBase in its payload.
 */
using GALVENO.Services.CiPrism;
using GALVENO.UI.Workspaces;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class RestoreWorkspaceShortcutEvent : CiPubSubEvent<WorkspaceShortcutBase>
    {
    }
}
