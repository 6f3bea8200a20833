/*
 * Extends the workspace service with backup and system workspace names, the workspace shortcuts,
 * cloning under a new name, and reading a workspace's text.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;

namespace SolnoTix.TerminalModule.Business.Workspaces
{
    public interface ITerminalWorkspaceService : IWorkspaceService
    {
        string[] GetBackupNames();
        string[] GetSystemNames();

        WorkspaceShortcutBase[] GetWorkspaces();
        void Clone(WorkspaceShortcutBase workspace, string newName);
        string GetText(WorkspaceShortcutBase workspace);
    }
}
