/*
 * Holds the workspace auto-save options; SetDefaultState runs the base reset first, then keeps ten
 * versions, sets an auto-save interval of 120 and enables saving on close, logout and workspace
 * switch.
 */
using SolnoTix.UI.Business.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public class DesktopWorkspacesSettings : SettingsBase
    {
        public int MaxVersionCount { get; set; }
        public int AutoSaveInterval { get; set; }
        public bool SaveOnClose { get; set; }
        public bool SaveOnLogout { get; set; }
        public bool SaveOnSwitchWorkspace { get; set; }

        public override void SetDefaultState()
        {
            base.SetDefaultState();
            MaxVersionCount = 10;
            AutoSaveInterval = 120;
            SaveOnClose = true;
            SaveOnLogout = true;
            SaveOnSwitchWorkspace = true;
        }
    }
}
