/*
 * Plain settings holder keeping only the last ribbon tab's name.
 */
namespace SolnoTix.TerminalModule.ViewModels
{
    public class RibbonSettings
    {
        public string LastRibbonTab { get; set; }
    }
}
