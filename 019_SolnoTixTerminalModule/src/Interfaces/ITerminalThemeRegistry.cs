using GALVENO.UI.Themes;

namespace SolnoTix.TerminalModule.Interfaces
{
    /// <summary>
    /// Interface for the terminal theme registry
    /// </summary>
    public interface ITerminalThemeRegistry : IThemeRegistry
    {
        /// <summary>
        /// Saves the current state of the theme registry
        /// </summary>
        void SaveState();
    }
}
