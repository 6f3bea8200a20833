/*
 * Concrete workspace shortcuts. A user or general shortcut passes its system flag through, a
 * system shortcut always sets the flag, and a backup shortcut derives its names from a key.
 */
namespace GALVENO.UI.Workspaces
{
    public class WorkspaceShortcut : WorkspaceShortcutBase
    {
        public WorkspaceShortcut(string name, bool isSystem)
            : base(name, isSystem)
        {
        }
    }

    public class SystemWorkspaceShortcut : WorkspaceShortcutBase
    {
        public SystemWorkspaceShortcut(string name) : base(name, true)
        {
        }
    }

    public class BackupWorkspaceShortcut : WorkspaceShortcutBase
    {
        /// <summary>
        /// The key is read as a workspace name, the last underscore, then a DateTime tick count.
        /// For "Orders_123", index is 6, WorkspaceName is "Orders", and Name is "Orders - "
        /// followed by the short date and short time of those ticks in the current culture.
        /// </summary>
        public BackupWorkspaceShortcut(string key, bool isSystem = false)
        {
            IsSystem = isSystem;
            Key = key;
            var index = Key.LastIndexOf('_');
            DateTimeValue = string.Format("{0:d} {0:t}", new System.DateTime(long.Parse(Key.Substring(index + 1).Trim())));
            WorkspaceName = Key.Substring(0, index);
            Name = GetBackupName(WorkspaceName);
        }

        public string Key { get; }

        public string WorkspaceName { get; }

        public string DateTimeValue { get; }

        /// <summary>
        /// For a system backup, the localization key is built from WorkspaceName, because Name
        /// carries the appended timestamp.
        /// </summary>
        public override string NameKey
        {
            get
            {
                return IsSystem ? SystemWorkspaceLocalizationPrefix + WorkspaceName : base.NameKey;
            }
        }

        public string GetBackupName(string name)
        {
            return name + " - " + DateTimeValue;
        }
    }
}
