using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.Interfaces
{
    /// <summary>
    /// Adds state saving to the shell view contract.
    /// </summary>
    public interface ITerminalShellView : IShellView
    {
        /// <summary>
        /// Saves the state of the view
        /// </summary>
        void SaveState();
    }
}
