namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
	using SolnoTix.Charts.ChartObjects;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.ChartObjects.Implementations.Trading;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Services.Analytics;
	using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

	using global::GALVENO.UI.Commands;
	using global::GALVENO.UI.Interfaces;

	/// <summary>
	///     Trading system context menu view model.
	/// </summary>
	public class TradingSystemContextMenuViewModel : ContextMenuViewModel
	{
		/// <summary>
		/// Resolved on each context change; null when the clicked object is neither a trading
		/// system nor its balloon.
		/// </summary>
		private TradingSystemObject tradingSystemObject;

		#region Public Properties

		/// <summary>
		/// Gets a value determining whether the stop option is visible; true only when start/stop
		/// is allowed and auto trading is currently on.
		/// </summary>
		public bool IsStopVisible => this.CanStartStopTradingSystem() && this.tradingSystemObject.Adapter.AutoTradeEnabled;

		/// <summary>
		///     Gets a value determining whether start option is visible
		/// </summary>
		public bool IsStartVisible => this.CanStartStopTradingSystem() && !this.tradingSystemObject.Adapter.AutoTradeEnabled;

		/// <summary>
		///     Gets a command for edit trading system properties.
		/// </summary>
		public IDelegateCommand EditTradingSystemPropertiesCommand { get; }

		/// <summary>
		///     Gets a command for start/stop trading system.
		/// </summary>
		public IDelegateCommand StartStopTradingSystemCommand { get; }

		/// <summary>
		///     Gets a command for delete trading system.
		/// </summary>
		public IDelegateCommand DeleteTradingSystemCommand { get; }

		/// <summary>
		///     Gets a command for show trading system events.
		/// </summary>
		public IDelegateCommand ShowTradingSystemEventsCommand { get; }

		/// <summary>
		/// Gets a command for attached trading systems.
		/// </summary>
		public IDelegateCommand AttachedTradingSystemsCommand { get; }

		#endregion

		#region Constructors

		/// <summary>
		/// Creates instance.
		/// </summary>
		public TradingSystemContextMenuViewModel()
		{
			this.EditTradingSystemPropertiesCommand = new DelegateCommandEx(this.OnEditTradingSystemProperties, this.CanEditTradingSystemProperties);
			this.StartStopTradingSystemCommand = new DelegateCommandEx(this.OnStartStopTradingSystem, this.CanStartStopTradingSystem);
			this.DeleteTradingSystemCommand = new DelegateCommandEx(this.OnDeleteTradingSystem, this.CanDeleteTradingSystem);
			this.ShowTradingSystemEventsCommand = new DelegateCommandEx(this.OnShowTradingSystemEvents, this.CanShowTradingSystemEventsCommand);
			this.AttachedTradingSystemsCommand = new DelegateCommandEx(this.OnAttachedTradingSystems, this.CanAttachedTradingSystems);
		}

		#endregion

		#region Private methods

		private bool CanAttachedTradingSystems()
		{
			return this.ChartModel.TradingSystemsModel.AttachedTradingSystemsCommand.CanExecute();
		}

		private void OnAttachedTradingSystems()
		{
			this.ChartModel.TradingSystemsModel.AttachedTradingSystemsCommand.Execute();
		}

		private bool CanShowTradingSystemEventsCommand()
		{
			// Returns false when no trading system was resolved for the clicked object.
			return tradingSystemObject != null
			       && ChartModel.TradingSystemsModel.ShowTradingSystemEventsCommand.CanExecute(tradingSystemObject.Adapter);
		}

		private void OnShowTradingSystemEvents()
		{
			ChartModel.TradingSystemsModel.ShowTradingSystemEventsCommand.Execute(tradingSystemObject.Adapter);
		}

		private bool CanDeleteTradingSystem()
		{
			return tradingSystemObject != null
			       && this.ChartModel.TradingSystemsModel.DeleteTradingSystemCommand.CanExecute(tradingSystemObject.Adapter);
		}

		private void OnDeleteTradingSystem()
		{
			ChartModel.TradingSystemsModel.DeleteTradingSystemCommand.Execute(tradingSystemObject.Adapter);
		}

		private void OnStartStopTradingSystem()
		{
			ChartModel.TradingSystemsModel.StartStopTradingSystemCommand.Execute(tradingSystemObject.Adapter);
		}

		private bool CanStartStopTradingSystem()
		{
			// A null market gives false, so start/stop is disabled both for knockout markets and
			// when no market is set; so does a clicked object with no trading system.
			return this.tradingSystemObject != null
			       && this.ChartModel.Market?.IsKnockout == false
			       && this.ChartModel.TradingSystemsModel.StartStopTradingSystemCommand.CanExecute(this.tradingSystemObject.Adapter);
		}

		private bool CanEditTradingSystemProperties()
		{
			return this.ChartModel.TradingSystemsModel.EditTradingSystemPropertiesCommand.CanExecute(tradingSystemObject);
		}

		private void OnEditTradingSystemProperties()
		{
			ChartModel.TradingSystemsModel.EditTradingSystemPropertiesCommand.Execute(tradingSystemObject);
		}

		public override void Clear()
		{
			this.tradingSystemObject = null;

			base.Clear();
		}

		#endregion

		protected override void OnContextChange()
		{
			base.OnContextChange();

			// Must be resolved before the can-execute refresh below, since every check reads it.
			this.tradingSystemObject = GetTradingSystemObject(this.Context.AssociatedObject, this.ChartModel);

			this.EditTradingSystemPropertiesCommand.RaiseCanExecuteChanged();
			this.StartStopTradingSystemCommand.RaiseCanExecuteChanged();
			this.DeleteTradingSystemCommand.RaiseCanExecuteChanged();
			this.ShowTradingSystemEventsCommand.RaiseCanExecuteChanged();
			this.AttachedTradingSystemsCommand.RaiseCanExecuteChanged();

			// Start/stop visibility depends on the new system, so both properties are raised
			// together.
			this.OnPropertyChanged("IsStopVisible", "IsStartVisible");
		}

		private static TradingSystemObject GetTradingSystemObject(object clickedObject, IInstrumentChartViewModel model)
		{
			// a trading system context menu handles both the balloon and the system
			// this method provides a balloon -> system resolver

			var directCast = clickedObject as TradingSystemObject;

			if (directCast != null)
			{
				return directCast;
			}

			var balloon = clickedObject as TradingSystemBalloonObject;

			if (balloon == null)
			{
				return null;
			}

			// A balloon maps to its system by sharing the same Adapter; null if no such system is
			// on the chart.
			return model.Objects.Find((TradingSystemObject p) => p.Adapter == balloon.Adapter);
		}
	}
}
