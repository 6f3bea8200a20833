/*
 * Lets callers set and read the active tab by its tag string.
 */
namespace SolnoTix.TerminalModule.Controls
{
    public interface IMenuRibbonView
    {
        void SetActiveTab(string tag);

        string GetActiveTab();
    }
}
