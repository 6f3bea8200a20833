namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
	using SolnoTix.Charts.ChartObjects;
	using SolnoTix.Charts.ChartObjects.Implementations;
	using SolnoTix.Charts.ChartObjects.Implementations.Trading;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

	using global::IxneDor.Interfaces.Localization;
	using global::GALVENO.UI.Commands;
	using global::GALVENO.UI.Interfaces;


	/// <summary>
	///     Provide base operation for context trade menu view models.
	/// </summary>
	public abstract class TradeObjectContextMenuViewModel : ContextMenuViewModel
	{
		#region Constructors

		/// <summary>
		///     Create instance.
		/// </summary>
		protected TradeObjectContextMenuViewModel() : this(null)
		{
		}

		/// <summary>
		///     Create instance.
		/// </summary>
		/// <param name="localizationRegistry">
		/// Localization registry.
		/// </param>
		protected TradeObjectContextMenuViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry, null)
		{
			// Only the properties command has a can-execute check; the other commands are always
			// enabled.
			this.PropertiesCommand = new DelegateCommandEx(this.OnPropertiesCommand, this.CanPropertiesCommand);
			this.MoveToDefaultCommand = new DelegateCommandEx(this.OnMoveToDefault);
			this.AddCommentCommand = new DelegateCommandEx(this.OnAddComment);
			this.DeleteCommentCommand = new DelegateCommandEx(this.OnDeleteComment);
		}

		#endregion

		#region Properties

		/// <summary>
		///     Gets a command for show properties.
		/// </summary>
		public IDelegateCommand PropertiesCommand { get; }

		/// <summary>
		/// Gets a command that returns the clicked balloon to its default placement.
		/// </summary>
		public IDelegateCommand MoveToDefaultCommand { get; }

		/// <summary>
		///     Gets a value determining whether add a comment button visible or not
		/// </summary>
		public bool IsAddCommentVisible => this.AssosiatedComment == null;

		/// <summary>
		///     Gets associated comment
		/// </summary>
		private Comment AssosiatedComment => this.ChartModel.Objects.Find((Comment p) => p.Parent == this.Context.AssociatedObject);

		/// <summary>
		///     Gets a command for add a comment.
		/// </summary>
		public IDelegateCommand AddCommentCommand { get; }

		/// <summary>
		///     Gets a command for delete a comment.
		/// </summary>
		public IDelegateCommand DeleteCommentCommand { get; }

		#endregion

		#region Methods
		private void OnMoveToDefault()
		{
			// Non-balloon objects are ignored, so the command is a no-op for them.
			var balloonObject = this.Context.AssociatedObject as BalloonObject;

			if (balloonObject == null)
			{
				return;
			}

			this.ChartModel.ServiceLocator.Resolve<ITradeObjectManipulator>().MoveToDefaultPosition(balloonObject);

			// The manipulator moves the balloon but the chart is redrawn explicitly here.
			this.ChartModel.DrawRequestor.Redraw();
		}

		private bool CanPropertiesCommand()
		{
			return this.ChartModel.PropertiesCommand.CanExecute(this.Context.AssociatedObject);
	    }

		private void OnPropertiesCommand()
		{
			this.ChartModel.PropertiesCommand.Execute(this.Context.AssociatedObject);
		}

		private void OnDeleteComment()
		{
			// Uses the comment found at execution time, which may differ from when the menu was
			// shown.
			this.ChartModel.Objects.Remove(this.AssosiatedComment);
		}

		private void OnAddComment()
		{
			var chartObject = this.Context.AssociatedObject as IChartObject;

			if (chartObject != null)
			{
				// The driver is created for its side effects and no reference to it is kept.
				new AttachedCommentDriver(this.ChartModel, chartObject);
			}
		}

		protected override void OnContextChange()
		{
			base.OnContextChange();

			this.PropertiesCommand.RaiseCanExecuteChanged();
			// Visibility depends on the new context's object, so it is re-announced on each
			// context change.
			this.OnPropertyChanged(nameof(this.IsAddCommentVisible));
		}

		#endregion
	}
}
