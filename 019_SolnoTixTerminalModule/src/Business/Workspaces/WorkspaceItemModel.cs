/*
 * List item view model wrapping a workspace shortcut. It copies the shortcut's name and
 * localization key into the base text item for display.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;

namespace SolnoTix.TerminalModule.Business.Workspaces
{
    public class WorkspaceItemModel : TextItemModel
    {
        /// <summary>
        /// The workspace is dereferenced at once, so it must not be null.
        /// </summary>
        public WorkspaceItemModel(ILocalizationRegistry localizationRegistry, WorkspaceShortcutBase workspace) : base(localizationRegistry)
        {
            Workspace = workspace;
            Name = workspace.Name;
            NameKey = workspace.NameKey;
        }

        /// <summary>
        /// Leaves Workspace null and the name fields unset, for callers that fill them in later.
        /// </summary>
        public WorkspaceItemModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public WorkspaceShortcutBase Workspace { get; set; }
    }
}
