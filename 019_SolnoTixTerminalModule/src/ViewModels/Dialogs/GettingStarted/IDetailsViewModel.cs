/*
 * Getting-started details model that responds to localization changes and can switch to a given
 * page.
 */
using GALVENO.Services.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public interface IDetailsViewModel : ILocalizationDepended
    {
        void SetPage(int page);
    }
}
