/*
 * Plain settings holders: two ribbon visibility flags, nothing more.
 */
namespace SolnoTix.TerminalModule.ViewModels
{
    public class MainMenuViewMode
    {
        public bool IsRibbonVisible { get; set; }
        public bool IsRibbonMinimized { get; set; }
    }
}
