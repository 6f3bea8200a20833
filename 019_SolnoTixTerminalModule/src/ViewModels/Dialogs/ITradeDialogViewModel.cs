/*
 * Trading dialog contract that joins dialog and async view model behavior and adds a way to
 * display an error message.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Notifications.Messages;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public interface ITradeDialogViewModel : IDialogViewModel, IAsyncViewModel
    {
        void ShowError(Message message);
    }
}
