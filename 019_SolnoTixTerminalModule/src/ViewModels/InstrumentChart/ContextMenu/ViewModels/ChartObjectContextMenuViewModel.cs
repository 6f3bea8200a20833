/*
 * Serves as a base for chart-object context menus and offers a restore-default command. Both
 * running the command and asking whether it can run go to the chart model's command, with the
 * context's associated object as the argument. The enabled state is refreshed each time the
 * context changes.
 */
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.Controls.Commands;
using Microsoft.Practices.Prism.Events;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public abstract class ChartObjectContextMenuViewModel : ContextMenuViewModel
    {
        public IDelegateCommand RestoreDefaultCommand { get; private set; }

        /// <summary>
        /// Chains to the other constructor with no localization registry.
        /// </summary>
        protected ChartObjectContextMenuViewModel()
            : this(null)
        {
        }

        protected ChartObjectContextMenuViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, null)
        {
            RestoreDefaultCommand = new DelegateCommandEx(OnRestoreDefault, CanRestoreDefault);
        }

        private bool CanRestoreDefault()
        {
            return ChartModel.RestoreDefaultCommand.CanExecute(Context.AssociatedObject);
        }

        private void OnRestoreDefault()
        {
            ChartModel.RestoreDefaultCommand.Execute(Context.AssociatedObject);
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();

            // The associated object may have changed, so the bound menu item must re-query
            // CanRestoreDefault.
            RestoreDefaultCommand.RaiseCanExecuteChanged();
        }
    }
}
