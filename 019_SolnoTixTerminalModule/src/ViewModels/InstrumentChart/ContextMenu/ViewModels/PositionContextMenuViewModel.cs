namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
	using System.Linq;

	using SolnoTix.Charts.ChartObjects.Implementations.Trading;
	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Services.Analytics;
	using SolnoTix.Services.Interfaces;
	using SolnoTix.Services.Origins;
	using SolnoTix.Services.Portfolio;
	using SolnoTix.Services.Portfolio.Positions;
	using SolnoTix.TerminalModule.Business.Analytics;
	using SolnoTix.TerminalModule.Business.Commands;
	using SolnoTix.TerminalModule.ViewModels.OrderCreation;
	using SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu;

	using global::IxneDor.Collections;
	using global::GALVENO.UI.Commands;
	using global::GALVENO.UI.Interfaces;

	/// <summary>
	///     Position context menu view model.
	/// </summary>
	public class PositionContextMenuViewModel : TradeObjectContextMenuViewModel
	{
		#region Fields

		/// <summary>
		///     Services for trading.
		/// </summary>
		private readonly ITradingService tradingService;

		/// <summary>
		///     Portfolio service
		/// </summary>
		private readonly IPortfolioService portfolioService;

		/// <summary>
		///     Service to deal.
		/// </summary>
		private readonly IOrderCommands orderCommands;

		/// <summary>
		///     The session instance.
		/// </summary>
		private readonly ISession session;

		/// <summary>
		///     Open position instance.
		/// </summary>
		private OpenPositionBase position;

		/// <summary>
		///     Close position args.
		/// </summary>
		private ClosePositionArgs closePositionArgument;

		#endregion

		#region Constructors



		/// <summary>
		/// Dependencies are stored without null checks; CanDeal tolerates a null orderCommands, but
		/// the other services are dereferenced directly.
		/// </summary>
		public PositionContextMenuViewModel(
			ITradingService tradingService,
			IPortfolioService portfolioService,
			IOrderCommands orderCommands,
			ISession session)
		{
			this.tradingService = tradingService;
			this.portfolioService = portfolioService;
			this.orderCommands = orderCommands;
			this.session = session;

			// Only amend is wrapped with analytics; close carries its origin inside
			// ClosePositionArgs instead.
			this.AmendPositionCommand = new DelegateCommandEx(this.OnAmendPosition, this.CanAmendPosition).WithAnalytics(new DealTicketOpenAnalytics(Origin.TradeFromChart));
			this.ClosePositionCommand = new DelegateCommandEx(this.OnClosePosition, this.CanClosePosition);
            this.RemoveAllAttachedOrdersCommand = new DelegateCommandEx(this.OnRemoveAllAttachedOrders, this.CanRemoveAllAttachedOrders);
		}

		#endregion

		#region Properties

		/// <summary>
		///     Gets a command for Amending position.
		/// </summary>
		public IDelegateCommand AmendPositionCommand { get; }
		
		/// <summary>
		///     Gets a command for removing all attached orders.
		/// </summary>
		public IDelegateCommand RemoveAllAttachedOrdersCommand { get; }

		/// <summary>
		///     Gets a command for close position.
		/// </summary>
		public IDelegateCommand ClosePositionCommand { get; }

		/// <summary>
		///     Gets a value determining whether the stop/limits option is visible
		/// </summary>
		public bool ShowStopLimits => !this.session.ActiveClientAccount.IsNfaEnabledClient;

		/// <summary>
		///     Gets a value determining whether the stop/limits option is enabled
		/// </summary>
		public bool IsStopLimitsEnabled => this.position?.Market?.IsDMA == false;

		/// <summary>
		///     Gets a value determining whether the actions are enabled.
		/// </summary>
		public bool CanDeal => this.orderCommands?.CanDeal ?? false;
		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Drops the position and its close argument so a cleared menu holds no reference to the
		/// last clicked position.
		/// </summary>
		public override void Clear()
		{
			this.position = null;
			this.closePositionArgument = null;
			
			base.Clear();
		}

		#endregion

		#region Methods

		private bool CanClosePosition()
		{
			if (!this.CanDeal)
			{
				return false;
			}

			return this.orderCommands.ClosePositionCommand.CanExecute(this.closePositionArgument);
		}

		private void OnClosePosition()
		{
			this.orderCommands.ClosePositionCommand.Execute(this.closePositionArgument);
		}

		private bool CanAmendPosition()
		{
			if (!this.CanDeal)
			{
				return false;
			}

			// Assumes OnContextChange has already set position; with a null position this throws
			// rather than returning false.
			return this.orderCommands.AmendPositionCommand.CanExecute(this.position.OrderId);
		}
		
		private void OnAmendPosition()
		{
			this.orderCommands.AmendPositionCommand.Execute(this.position.OrderId);
		}
		
		private bool CanRemoveAllAttachedOrders()
		{

            if (!this.CanDeal)
            {
                return false;
            }

			// Knockout stops do not count as removable attached orders, so a position whose only
			// stops are knockout stops needs at least one limit order to enable this.
			if (this.position.StopOrders.IsEmpty()
			    || this.position.StopOrders.Where(so => !so.IsKnockoutStop).IsEmpty())
			{
				// Reached when there is no non-knockout stop; the command is then enabled only by
				// limit orders.
				return this.position.LimitOrders.IsEmpty() == false;
			}

			return true;
		}

		private void OnRemoveAllAttachedOrders()
		{
			this.tradingService.RemoveAllAttachedOrders(this.position.OrderId);
		}

		/// <summary>
		/// The associated object is cast directly to PositionBalloon, so this menu must only be
		/// opened on position balloons or the cast throws.
		/// </summary>
		protected override void OnContextChange()
		{
			base.OnContextChange();

			// A null result from GetOpenPosition would make the next line throw, so the position
			// is expected to still be open.
			this.position = this.portfolioService.GetOpenPosition(((PositionBalloon)this.Context.AssociatedObject).OrderId);
			this.closePositionArgument = new ClosePositionArgs(this.position.OrderId, Origin.TradeFromChart);

			// Can-execute states depend on the newly resolved position, so they are refreshed only
			// after it is set.
			this.AmendPositionCommand.RaiseCanExecuteChanged();
			this.RemoveAllAttachedOrdersCommand.RaiseCanExecuteChanged();
			this.ClosePositionCommand.RaiseCanExecuteChanged();
			this.OnPropertyChanged(nameof(this.ShowStopLimits));
			this.OnPropertyChanged(nameof(this.IsStopLimitsEnabled));
		}

		#endregion
	}
}
