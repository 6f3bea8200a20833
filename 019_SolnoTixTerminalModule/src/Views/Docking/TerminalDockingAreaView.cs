using SolnoTix.Controls.Views;

namespace SolnoTix.TerminalModule.Views.Docking
{
    /// <summary>
    /// The terminal's docking area: the host of the dockable panels and documents.
    /// </summary>
    public class TerminalDockingAreaView : DockingAreaView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalDockingAreaView"/> class.
        /// </summary>
        public TerminalDockingAreaView()
        {
            this.DockManager.HasDocumentHost = true;
        }
    }
}
