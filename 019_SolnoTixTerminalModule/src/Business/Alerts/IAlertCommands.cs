/*
 * Groups the alert commands (delete, edit, change price, add, delete all), each typed by the
 * parameter it accepts.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public interface IAlertCommands
    {
        IAsyncCommand<Alert> DeleteCommand { get; }
        IDelegateCommand<IUpdateAlertParameters> EditCommand { get; }
        IDelegateCommand<ChangePriceParams> ChangePriceCommand { get; }
        IDelegateCommand<IAlertParameters> AddCommand { get; }
        /// <summary>
        /// Takes no parameter, unlike the per-alert commands above.
        /// </summary>
        IAsyncCommand DeleteAllCommand { get; }
        bool CanShowAlerts { get; }
    }
}
