/*
 * Implements the terminal's close and reverse actions for open positions. Each action looks up the
 * positions in the portfolio service and fills a view model from the factory with amounts and
 * position info. It then either runs the model's submit command at once in one-click trade mode or
 * shows a dialog or confirmation. The constructor builds three delegate commands whose can-execute
 * checks consult the price provider for market status and the portfolio for matching positions.
 * ChangeAutoRollover sends an update through the queue facade and reports failures as
 * event-aggregator notifications. An account-changing event makes ClosePositionCommand re-query
 * its can-execute state.
 */
using System;
using System.Linq;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Logging;
using GALVENO.Services.Core;
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using GALVENO.UI.Commands;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using IPriceProvider = SolnoTix.Services.Interfaces.IPriceProvider;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views;
using Microsoft.Practices.Prism.Events;
using EventArgs = System.EventArgs;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
	public class PositionManipulator : ServiceBase, IPositionManipulator
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IPriceProvider _priceProvider;
		private readonly IMarketsService _marketsService;
		private readonly IQueueFacade _queueFacade;
		/// <summary>
		/// Used only to resolve the trading account id for a market when building an update
		/// request.
		/// </summary>
		private readonly SolnoTix.Services.Interfaces.ISession _sessionManager;
		private readonly IPortfolioService _portfolioService;
		private readonly IInteractionService _interactionService;
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ITerminalViewModelFactory _terminalViewModelFactory;

		public IDelegateCommand<int> CloseMarketBuyPositionsCommand
		{
			get;
			private set;
		}

		public IDelegateCommand<int> CloseMarketSellPositionsCommand
		{
			get;
			private set;
		}

		public IDelegateCommand<ClosePositionArgs> ClosePositionCommand
		{
			get;
			private set;
		}

		public PositionManipulator(IEventAggregator eventAggregator, IPriceProvider priceProvider, IMarketsService marketsService, SolnoTix.Services.Interfaces.ISession sessionManager,
			IPortfolioService portfolioService, IInteractionService interactionService, ILogger logger,
		                           IPropertyRegistry propertyRegistry, ITerminalViewModelFactory terminalViewModelFactory, IQueueFacade queueFacade)
			: base(logger)
		{
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			if (priceProvider == null) throw new ArgumentNullException("priceProvider");
			if (marketsService == null) throw new ArgumentNullException("marketsService");
			if (sessionManager == null) throw new ArgumentNullException("sessionManager");
			if (portfolioService == null) throw new ArgumentNullException("portfolioService");
			if (interactionService == null) throw new ArgumentNullException("interactionService");
			_eventAggregator = eventAggregator;
			_priceProvider = priceProvider;
			_marketsService = marketsService;
			_sessionManager = sessionManager;
			_portfolioService = portfolioService;
			_interactionService = interactionService;
			_propertyRegistry = propertyRegistry;
			_terminalViewModelFactory = terminalViewModelFactory;
			_queueFacade = queueFacade;
			// The commands are created after every field is assigned, because their execute and
			// can-execute delegates read those fields.
			CloseMarketBuyPositionsCommand = new DelegateCommandEx<int>(OnCloseMarketBuyPositionsCommand, CanCloseMarketBuyPositionsCommand);
			CloseMarketSellPositionsCommand = new DelegateCommandEx<int>(OnCloseMarketSellPositionsCommand, CanCloseMarketSellPositionsCommand);
			ClosePositionCommand = new DelegateCommandEx<ClosePositionArgs>(OnClosePositionCommand, CanClosePositionCommand);
			// The subscription runs on the UI thread, where the command's can-execute change is
			// raised.
			eventAggregator.GetEvent<TradingAccountChangingEvent>().Subscribe(OnAccountChangingEvent, ThreadOption.UIThread);
		}

		/// <summary>
		/// For NFA-enabled clients a position may be closed only when it is the oldest.
		/// </summary>
		public bool IsNfaClosureDisabled(int orderId)
		{
			return _portfolioService.IsNfaClosureDisabled(orderId);
		}

		public void CloseAllPositions()
		{
			// With no positions nothing is shown. The confirmation has no one-click shortcut,
			// unlike the other actions.
			if (_portfolioService.CountPositions() > 0)
			{
				_interactionService.ShowAsyncConfirmation(_terminalViewModelFactory.CreateCloseAllPositionsViewModel(), false);
			}
		}
		
		public void ReversePosition(int orderId)
		{
			// An unknown order id returns silently.
			OpenPositionBase openPosition = _portfolioService.GetOpenPosition(orderId);
			if (openPosition == null)
			{
				return;
			}
			ReversePositionViewModel reversePositionViewModel = _terminalViewModelFactory.CreateReversePositionViewModel();
			// Both the maximum and the default amount are the full position size, so submitting
			// unchanged reverses the whole position.
			reversePositionViewModel.MaxAmount = openPosition.Amount;
			reversePositionViewModel.Amount = openPosition.Amount;
			// The origin is always TradeFromChart, whoever calls this method.
			reversePositionViewModel.PositionInfo = new PositionInfo
			{
				IsBuy = (openPosition.Direction == OrderDirection.Buy),
				MarketId = openPosition.MarketId,
				OrderId = openPosition.OrderId,
				TicketId = openPosition.TicketId,
				Origin = SolnoTix.Services.Origins.Origin.TradeFromChart
			};
			// In one-click trade mode the model's submit command runs directly and no dialog
			// appears.
			if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
			{
				reversePositionViewModel.SubmitCommand.Execute();
				return;
			}
			// Opens a new dialog each time rather than going through ShowClosePositionDialog,
			// which reuses an existing close dialog.
			_interactionService.ShowAsyncDialog<ClosePositionView>(reversePositionViewModel, false);
		}

		public void ReverseMarketPositions(int marketId, bool isBuy)
		{
			// Selects every open position in the given market with the given direction; when none
			// match, nothing is shown.
			OpenPosition[] openPositions = _portfolioService.FindPositions((OpenPosition e) => e.MarketId == marketId && e.IsBuy == isBuy);
			if (openPositions.IsEmpty<OpenPosition>())
			{
				return;
			}
			ReverseMarketPositionsViewModel reverseMarketPositionsViewModel = _terminalViewModelFactory.CreateReverseMarketPositionsViewModel();
			// Example: positions of 1000 and 2500 give a total of 3500, which becomes both the
			// maximum and the default amount.
			decimal totalAmount = openPositions.Sum((OpenPosition e) => e.Amount);
			reverseMarketPositionsViewModel.MaxAmount = totalAmount;
			reverseMarketPositionsViewModel.Amount = totalAmount;
			// No order or ticket id is set, since the info covers several positions.
			reverseMarketPositionsViewModel.PositionInfo = new PositionInfo
			{
				IsBuy = isBuy,
				MarketId = marketId,
				Origin = SolnoTix.Services.Origins.Origin.TradeFromChart
			};
			if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
			{
				reverseMarketPositionsViewModel.SubmitCommand.Execute();
				return;
			}
			_interactionService.ShowAsyncDialog<ClosePositionView>(reverseMarketPositionsViewModel, false);
		}

		public void CloseMarketPositions(int marketId, string marketName)
		{
			// No positions are looked up here and no amount is set; only the market id and name
			// reach the model.
			CloseMarketPositionsViewModel closeMarketPositionsViewModel = _terminalViewModelFactory.CreateCloseMarketPositionsViewModel();
			closeMarketPositionsViewModel.MarketId = marketId;
			closeMarketPositionsViewModel.MarketName = marketName;
			if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
			{
				closeMarketPositionsViewModel.SubmitCommand.Execute();
				return;
			}
			_interactionService.ShowAsyncConfirmation(closeMarketPositionsViewModel, false);
		}

		public void CloseMultiplePosition(int marketId, bool isBuy)
		{
			OpenPosition[] openPositions = _portfolioService.FindPositions((OpenPosition e) => e.MarketId == marketId && e.IsBuy == isBuy);
			if (openPositions.IsEmpty<OpenPosition>())
			{
				return;
			}
			decimal totalAmount = openPositions.Sum((OpenPosition e) => e.Amount);
			ClosePositionsViewModel closePositionsViewModel = _terminalViewModelFactory.CreateClosePositionsViewModel();
			closePositionsViewModel.MaxAmount = totalAmount;
			closePositionsViewModel.Amount = totalAmount;
			// The origin CloseAllPositionsForMarket marks a close covering every position of one
			// direction in the market.
			closePositionsViewModel.PositionInfo = new PositionInfo
			{
				IsBuy = isBuy,
				MarketId = marketId,
				Origin = SolnoTix.Services.Origins.Origin.CloseAllPositionsForMarket
			};
			if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
			{
				closePositionsViewModel.SubmitCommand.Execute();
				return;
			}
			// Reuses an already open close dialog when there is one, instead of opening a second.
			ShowClosePositionDialog(closePositionsViewModel);
		}

		public void ChangeAutoRollover(int orderId)
		{
			OpenPositionBase openPosition = _portfolioService.GetOpenPosition(orderId);
			if (openPosition == null)
			{
				return;
			}
			// The current price supplies the audit id and the bid and offer for the request;
			// without a price no request is sent.
			SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO priceDTO = _priceProvider.GetPrice(openPosition.MarketId);
			if (priceDTO == null)
			{
				return;
			}
			// AutoRollover is the negation of the position's current setting, so each call toggles
			// it. The account id comes from the position's market.
			UpdateTradeOrderRequestDTO request = new UpdateTradeOrderRequestDTO
			{
				AuditId = priceDTO.AuditId,
				AutoRollover = !openPosition.AutoRollover,
				OrderId = openPosition.OrderId,
				BidPrice = priceDTO.Bid,
				OfferPrice = priceDTO.Offer,
				MarketId = openPosition.MarketId,
				Direction = openPosition.Direction,
				Quantity = openPosition.Amount,
				TradingAccountId = _sessionManager.GetAccountId(_marketsService.GetMarket(openPosition.MarketId))
			};
			// The success callback only checks the instruction status; transport or server errors
			// go to a trade error notification.
			_queueFacade.UpdateTrade(request, new Action<ApiTradeOrderResponseDTO>(OnPositionUpdated), delegate(SolnoTix.Services.DataObjects.ErrorDTO error)
			{
				_eventAggregator.SendTradeErrorNotification(error);
			});
		}
		
		private void OnPositionUpdated(ApiTradeOrderResponseDTO response)
		{
			// Any status other than Accepted raises a red card notification; an accepted update
			// produces no notification.
			if (response.Status != SolnoTix.Services.Enums.InstructionStatus.Accepted)
			{
				_eventAggregator.SendRedCardNotification(response);
			}
		}
		
		private bool CanClosePositionCommand(ClosePositionArgs arg)
		{
			// Order ids below 1 and a null argument never enable the command.
			if (arg == null || arg.OrderId < 1)
			{
				return false;
			}
			OpenPositionBase openPosition = _portfolioService.GetOpenPosition(arg.OrderId);
			if (openPosition == null)
			{
				return false;
			}
			SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO priceDTO = _priceProvider.GetPrice(openPosition.MarketId);
			if (priceDTO == null)
			{
				return false;
			}
			// Closing needs a Normal market status and the NFA check must not block this order.
			return priceDTO.StatusSummary == MarketStatusSummary.Normal && !IsNfaClosureDisabled(arg.OrderId);
		}

		private void OnClosePositionCommand(ClosePositionArgs arg)
		{
			// Checked again because Execute can be called without a prior CanExecute, and the
			// state may have changed since.
			if (!CanClosePositionCommand(arg))
			{
				return;
			}
			OpenPositionBase openPosition = _portfolioService.GetOpenPosition(arg.OrderId);
			if (openPosition == null)
			{
				return;
			}
			// The origin is taken from the command argument, unlike the reverse actions, which fix
			// it.
			ClosePositionViewModel closePositionViewModel = _terminalViewModelFactory.CreateClosePositionViewModel();
			closePositionViewModel.MaxAmount = openPosition.Amount;
			closePositionViewModel.Amount = openPosition.Amount;
			closePositionViewModel.PositionInfo = new PositionInfo
			{
				IsBuy = (openPosition.Direction == OrderDirection.Buy),
				MarketId = openPosition.MarketId,
				OrderId = openPosition.OrderId,
				TicketId = openPosition.TicketId,
				Origin = arg.Origin
			};
			if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
			{
				closePositionViewModel.SubmitCommand.Execute();
				return;
			}
			ShowClosePositionDialog(closePositionViewModel);
		}

		private bool CanCloseMarketBuyPositionsCommand(int marketId)
		{
			SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO priceDTO = _priceProvider.GetPrice(marketId);
			// Unlike the sell-side check, a missing price does not block this one; only a known
			// status other than Normal does. At least one buy position in the market is also
			// required.
			return (priceDTO == null || priceDTO.StatusSummary == MarketStatusSummary.Normal) && _portfolioService.FindPositions((OpenPosition e) => e.MarketId == marketId && e.IsBuy).Length > 0;
		}

		private void OnCloseMarketBuyPositionsCommand(int marketId)
		{
			// true selects buy positions; the sell handler passes false.
			CloseMultiplePosition(marketId, true);
		}

		private bool CanCloseMarketSellPositionsCommand(int marketId)
		{
			// Needs a price with Normal status and at least one sell position in the market.
			return CanCloseForMarket(marketId) && _portfolioService.FindPositions((OpenPosition e) => e.MarketId == marketId && !e.IsBuy).Length > 0;
		}

		private bool CanCloseForMarket(int marketId)
		{
			SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO priceDTO = _priceProvider.GetPrice(marketId);
			return priceDTO != null && priceDTO.StatusSummary == MarketStatusSummary.Normal;
		}

		private void OnCloseMarketSellPositionsCommand(int marketId)
		{
			CloseMultiplePosition(marketId, false);
		}

		/// <summary>
		/// Only ClosePositionCommand is refreshed; the two market commands are not.
		/// </summary>
		private void OnAccountChangingEvent(TradingAccountChangingEventArgs obj)
		{
			((ICommandEx)ClosePositionCommand).RaiseCanExecuteChanged();
		}

		private void ShowClosePositionDialog(IAsyncViewModel model)
		{
			// Looks for an open view whose data context is a ClosePositionViewModel but not a
			// ReversePositionViewModel, so an open reverse dialog is never taken over.
			IView view = _interactionService.OpenedViews.FirstOrDefault(x => x.DataContext is ClosePositionViewModel && !(x.DataContext is ReversePositionViewModel));
			if (view == null)
			{
				_interactionService.ShowAsyncDialog<ClosePositionView>(model, false);
			}
			else
			{
				// Swapping the data context reuses the open window and shows the new model in it.
				view.DataContext = model;
			}
			// Runs in both branches, so a new or reused view is activated either way.
			model.ActivateView();
		}
	}
}
