/*
 * Builds the attached-orders view model for a parent order form. Market orders and positions get
 * the associated variant when the form settings enable it, paired with
 * AssociatedAttachedOrderStrategy. Every other case gets the plain view model, with a knockout or
 * standard strategy chosen by the market. Services arrive through the constructor and are passed
 * on as given.
 */
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Portfolio;
using Prism.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
	internal class AttachedOrdersFactory : IAttachedOrdersFactory
	{
		private readonly IDataFormatter _dataFormatter;
		private readonly IInteractionService _interactionService;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly IEventAggregator _eventAggregator;
		private readonly ITradingCalculationsService _calculationsService;
		private readonly IPortfolioService _portfolioService;
		private readonly IMoneyService _moneyService;

        public AttachedOrdersFactory(
			IDataFormatter dataFormatter,
			IInteractionService interactionService, 
			ILocalizationRegistry localizationRegistry, 
			IPropertyRegistry propertyRegistry, 
			IEventAggregator eventAggregator,
			ITradingCalculationsService calculationsService, 
			IPortfolioService portfolioService, 
			IMoneyService moneyService)
		{
			_eventAggregator = eventAggregator;
			_calculationsService = calculationsService;
			_portfolioService = portfolioService;
			_moneyService = moneyService;
			_dataFormatter = dataFormatter;
			_interactionService = interactionService;
			_localizationRegistry = localizationRegistry;
			_propertyRegistry = propertyRegistry;
		}

		public IAttachedOrdersViewModel Create(IOrderViewModelBase parent, OrderFormSettings settings)
		{
			var isPosition = parent is PositionViewModel;
			AttachedOrdersViewModel attachedOrders;
			// This strategy is built up front but only used on the plain branch.
			var attachedOrderStrategy = parent.Market.IsKnockout 
				? (IAttachedOrderStrategy)new KoAttachedOrderStrategy()
				: new AttachedOrderStrategy();

			// Both conditions are needed: any other parent type, or a disabled setting, falls back
			// to the plain view model.
			if ((parent is MarketOrderViewModel || isPosition) && settings.IsAssociatedOrdersEnabled)
			{
			     attachedOrders = new AssociatedOrdersViewModel(_dataFormatter, _interactionService, _localizationRegistry, _propertyRegistry, _eventAggregator, _calculationsService, settings, _portfolioService, new AssociatedAttachedOrderStrategy(_portfolioService), _moneyService);
			}
			else
			{
			     attachedOrders = new AttachedOrdersViewModel(_dataFormatter, _interactionService,  _localizationRegistry, _propertyRegistry, _eventAggregator, _calculationsService, settings, attachedOrderStrategy, _moneyService);
			}

			// IsPositionOrders must be set before Initialize, because the associated view model's
			// Initialize sizes its orders from a net amount that includes the parent's amount only
			// when this flag is false.
			attachedOrders.IsPositionOrders = isPosition;
			attachedOrders.Initialize(parent);
			return attachedOrders;
		}
	}
}
