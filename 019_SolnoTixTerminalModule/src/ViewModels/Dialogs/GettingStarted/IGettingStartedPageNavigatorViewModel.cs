namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    /// <summary>
    /// Leads through the pages of the getting started guide.
    /// </summary>
    public interface IGettingStartedPageNavigatorViewModel
    {
    }
}
