namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
	using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

	using global::GALVENO.UI.Commands;
	using global::GALVENO.UI.Interfaces;

	/// <summary>
	/// Provide YRuler context menu.
	/// </summary>
	public class YRulerContextMenuViewModel : ContextMenuViewModel
	{
		#region Public Properties

		/// <summary>
		/// Gets a command to show scale settings dialog.
		/// </summary>
		public IDelegateCommand ShowScaleSettingsDialogCommand { get; }


		/// <summary>
		/// Gets a command to reset the Y zoom on the current frame.
		/// </summary>
		public IDelegateCommand ResetZoomYForCurrentFrameCommand { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Create instance.
		/// </summary>
		public YRulerContextMenuViewModel()
		{
			this.ShowScaleSettingsDialogCommand = new DelegateCommandEx(this.OnShowScaleSettingsDialog);
			this.ResetZoomYForCurrentFrameCommand = new DelegateCommandEx(this.OnResetZoomYForCurrentFrame);
		}

		#endregion

		/// <summary>
		/// Resets the Y zoom only for the frame that was right-clicked.
		/// </summary>
		private void OnResetZoomYForCurrentFrame()
		{
			this.ChartModel.ResetZoomYForCurrentFrameCommand.Execute(this.Context.Frame.Id);
		}

		private void OnShowScaleSettingsDialog()
		{
			// Both commands act on the context frame's Id, so Context.Frame must be set when they
			// run.
			this.ChartModel.ShowScaleSettingsDialogCommand.Execute(this.Context.Frame.Id);
		}
	}
}
