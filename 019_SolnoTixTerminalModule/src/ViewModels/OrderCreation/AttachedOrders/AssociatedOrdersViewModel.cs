/*
 * Shows stop and limit orders that close the whole net position in one market, with the quantity
 * derived rather than typed. Initialize loads any existing associated order from the portfolio
 * service. It then sizes the first model from the open positions' net amount plus, for a new
 * trade, the parent's signed amount, and changes to the parent's side redo that sizing. Each
 * non-empty change of the model collection re-applies the description and attaches a
 * DisableHandler that keeps the quantity field locked.
 */
using SolnoTix;
using IxneDor.Collections;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Portfolio;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Prism.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using IxneDor.Interfaces.Localization;
using System;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
	internal class AssociatedOrdersViewModel : AttachedOrdersViewModel
	{
		internal const string AssociatedOrdersDescriptionKey = "AssociatedOrders_Description";
		internal const string AssociatedKey = "AssociatedOrders_Associated";
		internal const string CancelOrderKey = "AssociatedOrders_CancelExistingOrder";

		private readonly IPortfolioService _portfolioService;
		private bool _parentIsBuy;

		/// <summary>
		/// The totals are reported valid whatever their amounts.
		/// </summary>
		public override bool IsTotalLimitAmountValid
		{
			get { return true; }
		}

		public override bool IsTotalStopAmountValid
		{
			get { return true; }
		}

		public AssociatedOrdersViewModel(
			IDataFormatter dataFormatter, 
			IInteractionService interactionService, 
			ILocalizationRegistry localizationRegistry,
			IPropertyRegistry propertyRegistry, 
			IEventAggregator eventAggregator,
			ITradingCalculationsService calculationsService, 
			OrderFormSettings orderFormSettings, 
			IPortfolioService portfolioService, 
			IAttachedOrderStrategy attachedOrderStrategy, 
			IMoneyService moneyService)
			: base(dataFormatter, interactionService, localizationRegistry, propertyRegistry, eventAggregator, 
				   calculationsService, orderFormSettings, attachedOrderStrategy, moneyService)
		{
			_portfolioService = portfolioService;
			SetTitle();
			SetDescription();

			IsRemoveAllButtonVisible = false;
		}

		public override void Initialize(IOrderViewModelBase parent)
		{
			base.Initialize(parent);

			_parentIsBuy = parent.IsBuy;

			// One associated order set is looked up per market; when none exists the models stay
			// as the base class built them.
			var data = _portfolioService.FindAssociatedOrders(Market.MarketId);
			if (data != null)
			{
				SetIfDone(new IIfDone[] { data }, null, null);
			}

			UpdateStopLimitAmounts();
			SelectedModel = Models.FirstOrDefault();
		}

		public override void UpdateStopLimitAmounts()
		{
			if (Models.IsEmpty())
			{
				return;
			}

			var netAmount = ComputeNetAmount();

			// The attached orders take the side opposite to the net position. A net of -5 gives
			// IsBuy true and quantity 5 on both legs; a net of 0 gives IsBuy false and quantity 0.
			// Only the first model is sized.
			IsBuy = netAmount < 0;
			var first = Models.First();
			var lqv = first.LimitModel.QuantityModel;
			var sqv = first.StopModel.QuantityModel;

			var value = Math.Abs(netAmount);
			sqv.Value = value;
			lqv.Value = value;

			OnPropertyChanged(new[] { "TotalLimitAmount", "TotalLimitAmountValue", "TotalStopAmountValue" });
		}

		protected override void OnParentIsBuyChanged(IOrderViewModelBase parent)
		{
			_parentIsBuy = parent.IsBuy;
			UpdateStopLimitAmounts();
		}

		protected override void OnParentAmountChanged(IOrderViewModelBase parent)
		{
			base.OnParentAmountChanged(parent);
			ComputeNetAmount();
		}

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);

			SetTitle();
			SetDescription();
		}

		protected override void OnModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			base.OnModelsCollectionChanged(sender, e);
			if (Models.IsEmpty())
			{
				return;
			}

			SetDescription();
			var order = Models.FirstOrDefault();
			if (order != null)
			{
				CreateHandler(order);
			}
		}

		private decimal ComputeNetAmount()
		{
			var positions = _portfolioService.GetOpenPositionByMarketId(Market.MarketId);
			var totalAmount = SolnoTix.Calculator.GetNetAmount(positions);

			// For a new trade the parent's amount counts as if already filled, with buy adding and
			// sell subtracting: an open net of 3 and a parent sell of 5 give -2. Position orders
			// skip this step.
			if (!IsPositionOrders)
			{
				if (ParentAmount.HasValue)
				{
					totalAmount += _parentIsBuy ? ParentAmount.Value : -ParentAmount.Value;
				}
			}
			return totalAmount;
		}

		private void CreateHandler(StopLimitViewModel attachedOrders)
		{
			// Only trade forms, not position orders, may toggle existing orders on and off.
			new DisableHandler().Initialize(attachedOrders, !IsPositionOrders);
		}

		private void SetDescription()
		{
			Models.ForEach(e =>
			{
				e.Description = GetString(AssociatedOrdersDescriptionKey, false);
			});
		}

		private void SetTitle()
		{
			// The base title text and the associated label are joined with " - "; this is rerun on
			// each localization change.
			Title = GetString(TitleKey, false) + " - " + GetString(AssociatedKey, false);
		}

		/// <summary>
		/// Keeps the quantity of both legs read-only. Existing orders are switched on and, on a new
		/// trade, may be toggled. A PropertyChanged subscription turns the quantity field off again
		/// after every IsEnabled change.
		/// </summary>
		private class DisableHandler
		{
			public void Initialize(StopLimitViewModel attachedOrders, bool isCreateTrade)
			{
				Initialize(attachedOrders.LimitModel, isCreateTrade);
				Initialize(attachedOrders.StopModel, isCreateTrade);
			}

			private void Initialize(AttachedOrderSettingsViewModel model, bool isCreateTrade)
			{
				model.PropertyChanged += OnAttachedOrder_PropertyChanged;
				if (!model.IsNewOrder)
				{
					if (isCreateTrade)
					{
						model.CanIsEnabledChanged = true;
					}

					model.IsEnabled = true;
				}
				model.QuantityModel.IsEnabled = false;
			}

			private void OnAttachedOrder_PropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				if (e.PropertyName != "IsEnabled")
				{
					return;
				}

				var item = sender as AttachedOrderSettingsViewModel;
				if (item != null)
				{
					item.QuantityModel.IsEnabled = false;
				}
			}
		}
	}
}
