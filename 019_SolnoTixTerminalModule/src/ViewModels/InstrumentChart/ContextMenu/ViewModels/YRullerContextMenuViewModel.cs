/*
 * Context menu for the Y ruler whose two commands forward the current frame's Id to the chart
 * model's scale-settings and reset-zoom commands.
 */
using SolnoTix.Controls.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class YRullerContextMenuViewModel : ContextMenuViewModel
    {
        public IDelegateCommand ShowScaleSettingsDialogCommand { get; private set; }

        public IDelegateCommand ResetZoomYForCurrentFrameCommand { get; private set; }

        public YRullerContextMenuViewModel()
        {
            ShowScaleSettingsDialogCommand = new DelegateCommandEx(OnShowScaleSettingsDialog);
            ResetZoomYForCurrentFrameCommand = new DelegateCommandEx(OnResetZoomYForCurrentFrame);
        }

        private void OnResetZoomYForCurrentFrame()
        {
            // Context.Frame is read when the command runs, so it targets whichever frame the menu
            // was opened for.
            ChartModel.ResetZoomYForCurrentFrameCommand.Execute(Context.Frame.Id);
        }

        private void OnShowScaleSettingsDialog()
        {
            ChartModel.ShowScaleSettingsDialogCommand.Execute(Context.Frame.Id);
        }
    }
}
