/*
 * Base view model for trade tickets, adding auto-rollover, margin requirement and currency on top
 * of SingleOrderViewModel, and reporting submissions as trade analytics. MarginRequirementValue is
 * the display string made from the margin amount and the currency, and it is rebuilt whenever
 * either one is set.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
	public abstract class TradeViewModel : SingleOrderViewModel
	{
		private bool _autoRolloverEnabled;
		private decimal _marginRequirement;
		private string _currency;
		private string _marginRequirementValue;

		public bool AutoRolloverEnabled
		{
			get { return _autoRolloverEnabled; }
			set { Set(ref _autoRolloverEnabled, value); }
		}

		public bool IsAutoRolloverAllowed
		{
			// Rollover is offered only on markets that allow it and are not knockouts.
			get { return Market.AllowRollover && !Market.IsKnockout; }
		}

		public decimal MarginRequirement
		{
			get { return _marginRequirement; }
			protected set
			{
				Set(ref _marginRequirement, value);
				// A MarginRequirement of 250 with Currency "USD" gives the formatted 250 followed
				// by " USD"; until a currency is set, the text ends with a bare space.
				MarginRequirementValue = DataFormatter.FormatMoney(value) + " " + Currency;
			}
		}

		public bool IsMarginRequirementVisible
		{
			// Always false, so the margin is not shown whatever its value.
			get { return false; }
		}

		public string Currency
		{
			get { return _currency; }
			protected set
			{
				Set(ref _currency, value);
				MarginRequirementValue = DataFormatter.FormatMoney(MarginRequirement) + " " + value;
			}
		}

		public string MarginRequirementValue
		{
			get { return _marginRequirementValue; }
			private set { Set(ref _marginRequirementValue, value); }
		}

		protected TradeViewModel(ApiMarketInformationDTO market, ITradingApiService tradingApiService, IDataFormatter dataFormatter, IEventAggregator eventAggregator, ITraderLocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry, OrderFormSettings orderFormSettings, IAttachedOrdersFactory attachedOrdersFactory, PriceDTO quote, bool isBuy)
			: base(market, tradingApiService, dataFormatter, eventAggregator, localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, quote, isBuy)
		{
		}

		protected override DealTicketSubmittedAnalytics GetAnalytics(string resultedAction)
		{
			return new TradeSubmittedAnalytics(resultedAction, this, Market);
		}
	}
}
