using System;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList;

namespace SolnoTix.TerminalModule
{
	/// <summary>
	/// Builds the terminal's position and order dialogs with the services the trading server needs.
	/// </summary>
	public interface ITerminalViewModelFactory
	{
		/// <summary>
		/// Creates the dialog that reverses the positions of one market.
		/// </summary>
		ReverseMarketPositionsViewModel CreateReverseMarketPositionsViewModel();

		/// <summary>
		/// Creates the dialog that reverses one position.
		/// </summary>
		ReversePositionViewModel CreateReversePositionViewModel();

		/// <summary>
		/// Creates the dialog that closes one position.
		/// </summary>
		ClosePositionViewModel CreateClosePositionViewModel();

		/// <summary>
		/// Creates the dialog that closes all positions.
		/// </summary>
		CloseAllPositionsViewModel CreateCloseAllPositionsViewModel();

		/// <summary>
		/// Creates the dialog that closes several positions.
		/// </summary>
		ClosePositionsViewModel CreateClosePositionsViewModel();

		/// <summary>
		/// Creates the dialog that closes the positions of one market.
		/// </summary>
		CloseMarketPositionsViewModel CreateCloseMarketPositionsViewModel();

		/// <summary>
		/// Creates the dialog that cancels an order.
		/// </summary>
		CancelOrderViewModel CreateCancelOrderViewModel();

		/// <summary>
		/// Fills a position's attached (stop or limit) order row from <paramref name="order"/>.
		/// </summary>
		void Initialize(PositionAttachedOrderViewModel model, bool isStop, OrderDirection direction, DateTime lastUpdateDate,
			IAttachedOrderDetailsBase order);
	}
}
