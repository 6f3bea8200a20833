/*
 * Trend line context menu that adds a command to draw a parallel trend line to the drawing-tool
 * menu it inherits.
 */
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

	using global::IxneDor.Interfaces.Localization;
	using global::GALVENO.UI.Commands;
	using global::GALVENO.UI.Interfaces;

	/// <summary>
	/// Provide trend line context menu.
	/// </summary>
	public class TrendLineContextMenuViewModel : DrawingToolMenuViewModel
	{
		#region Public Properties

		public IDelegateCommand DrawParallelTrendLineCommand { get; private set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Create TrendLineContextMenuViewModel
		/// </summary>
		/// <param name="localizationRegistry">
		/// localization registry
		/// </param>
		public TrendLineContextMenuViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
			this.DrawParallelTrendLineCommand = new DelegateCommandEx(this.OnDrawParallelTrendLine);
		}

		#endregion

		private void OnDrawParallelTrendLine()
		{
			// Passes the work to TrendLineContextMenuBuilder together with the chart model, its
			// service locator and the menu context. The associated object goes through an as-cast,
			// so an object that is not a TrendLine reaches the builder as null.
			TrendLineContextMenuBuilder.OnDrawParallelTrendLine(this.Context.AssociatedObject as TrendLine, this.ChartModel, this.ChartModel.ServiceLocator, this.Context);
		}
	}
}
