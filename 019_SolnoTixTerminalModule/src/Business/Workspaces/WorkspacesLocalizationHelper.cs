/*
 * Extension methods that produce display names for workspace shortcuts. They use localized text
 * when the shortcut's key resolves, and otherwise a plain name.
 */
using IxneDor.Interfaces.Localization;
using IxneDor.Monads;
using GALVENO.UI.Workspaces;

namespace SolnoTix.TerminalModule.Business.Workspaces
{
    public static class WorkspacesLocalizationHelper
    {
        public static string WorkspaceName(this WorkspaceShortcutBase workspace, ILocalizationRegistry registry)
        {
            string name;
            // The lookup runs only for a non-empty key. An empty key or an empty lookup result
            // goes to the fallback.
            if (string.IsNullOrEmpty(workspace.NameKey) || string.IsNullOrEmpty(name = registry.CurrentProvider.GetString(workspace.NameKey, true)))
            {
                // A backup shortcut falls back to its WorkspaceName. Any other shortcut, for which
                // the cast yields null, falls back to Name.
                return (workspace as BackupWorkspaceShortcut).Return(e => e.WorkspaceName, workspace.Name);
            }
            return name;
        }

        public static string BackupName(this BackupWorkspaceShortcut shortcut, ILocalizationRegistry registry)
        {
            // The localized or fallback workspace name is passed to the shortcut, which formats
            // the backup name.
            return shortcut.GetBackupName(WorkspaceName(shortcut, registry));
        }
    }
}
