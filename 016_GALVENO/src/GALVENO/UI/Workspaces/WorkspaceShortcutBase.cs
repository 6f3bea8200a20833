/*
 * Base for workspace shortcuts: a display name, a system flag and a localization key derived from
 * them.
 */
namespace GALVENO.UI.Workspaces
{
    public class WorkspaceShortcutBase
    {
        public const string SystemWorkspaceLocalizationPrefix = "SystemWorkspace_";

        public bool IsSystem { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Only system shortcuts have a key; for example, Name "Default" gives
        /// "SystemWorkspace_Default". Non-system shortcuts give null.
        /// </summary>
        public virtual string NameKey { get { return IsSystem ? SystemWorkspaceLocalizationPrefix + Name : null; } }

        public WorkspaceShortcutBase(string name, bool isSystem) : this(name)
        {
            IsSystem = isSystem;
        }

        public WorkspaceShortcutBase(string name)
        {
            Name = name;
        }

        public WorkspaceShortcutBase()
        {
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
