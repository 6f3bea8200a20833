using System;
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Portfolio;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Shows what one point move of a CFD trade is worth in the account currency: the amount times
    /// the price of one point, converted from the market currency. Refreshed when the amount or the
    /// conversion rates change.
    /// </summary>
    public class CfdTradeSizePipModel : TradeSizePipModel
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Subscribes to conversion changes at once; OnClose unsubscribes.
        /// </summary>
        public CfdTradeSizePipModel(IAccountMarginService accountMarginService, IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, IMoneyService moneyService, IEventAggregator eventAggregator)
            : base(accountMarginService, dataFormatter, localizationRegistry, moneyService)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<ConversionsChangedEvent>().Subscribe(OnConversionsChanged, ThreadOption.UIThread);
        }

        /// <inheritdoc />
        public override void OnClose()
        {
            _eventAggregator.GetEvent<ConversionsChangedEvent>().Unsubscribe(OnConversionsChanged);
            base.OnClose();
        }

        /// <summary>
        /// E.g. 1,000 units on a market where one point is 0.0001 show 0.1 in the market currency,
        /// converted to the account currency at the rate for the trade's side.
        /// </summary>
        protected override string BuildValue()
        {
            decimal value = (ParentModel.Amount ?? 0) * Market.ToPrice(1m);
            var money = MoneyService.ConvertToAccountCurrency(ParentModel.IsBuy, Market.MarketCurrencyId, value);

            return $"{AccountMargin.CurrencyISO} {GetValueText(money.Value)}";
        }

        private void OnConversionsChanged(EventArgs args)
        {
            // The ticket may not be initialized yet; the value is built in Initialize then.
            if (ParentModel != null)
            {
                SetValue();
            }
        }
    }
}
