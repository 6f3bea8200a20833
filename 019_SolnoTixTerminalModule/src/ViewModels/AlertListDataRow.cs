/*
 * Wraps one price alert as a grid row and pairs it with the instrument model of the alert's
 * market. The row shows the live price, the distance from the alert price, and localized
 * direction, condition and expiry text. At construction it subscribes to instrument data changes,
 * to the instrument itself and to global settings, and OnClose undoes all three. SetAlertInfo
 * rebuilds the text derived from the alert. UpdateMarketInfo only raises change notifications so
 * bindings reread the computed price properties.
 */
using IxneDor.Business.Events;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;
using System;
using IxneDor.Helpers;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Рядок списку алертів
    /// </summary>
    public class AlertListDataRow : ViewModelBase
    {
        private readonly IDataFormatter _dataFormatter;
        private string _direction;
        private string _condition;
        private string _expiry;
        private Alert _alert;
        private IInstrumentViewModel _instrumentViewModel;

        /// <summary>
        /// Напрямок алерту
        /// </summary>
        public string Direction
        {
            get { return _direction; }
            private set { Set(ref _direction, value); }
        }

        /// <summary>
        /// Умова спрацювання
        /// </summary>
        public string Condition
        {
            get { return _condition; }
            private set { Set(ref _condition, value); }
        }

        /// <summary>
        /// Дата та час закінчення дії алерту
        /// </summary>
        public DateTime? ExpiryDateTimeUtc => Alert.ExpiryDateTimeUtc;

        /// <summary>
        /// Дата та час створення алерту
        /// </summary>
        public DateTime CreateDate => Alert.CreateDate;

        /// <summary>
        /// Дата закінчення
        /// </summary>
        public string Expiry
        {
            get { return _expiry; }
            private set { Set(ref _expiry, value); }
        }

        /// <summary>
        /// Ціна ринку
        /// </summary>
        public decimal Price => PriceModel.Price;

        /// <summary>
        /// Котирування
        /// </summary>
        public PriceViewModel PriceModel
        {
            get
            {
                // Buy compares against the offer; Sell and any non-Buy direction compare against
                // the bid.
                if (Alert.Direction == SolnoTix.Enums.OrderDirection.Buy)
                    return InstrumentViewModel.MarketPrice.OfferModel;

                return InstrumentViewModel.MarketPrice.BidModel;
            }
        }

        /// <summary>
        /// Відстань від ціни
        /// </summary>
        public decimal DistanceAway => Math.Abs(Alert.Price - Price);

        /// <summary>
        /// Відстань від ціни, відформатована для відображення
        /// </summary>
        public string DistanceAwayValue => _dataFormatter.FormatPrice(DistanceAway, _instrumentViewModel.Market);

        /// <summary>
        /// Назва торгового інструментруента
        /// </summary>
        public string MarketName => InstrumentViewModel.Name;

        /// <summary>
        /// The setter is private, so the alert is replaced only through UpdateRow after its market
        /// id is checked.
        /// </summary>
        public Alert Alert
        {
            get { return _alert; }
            private set { Set(ref _alert, value); }
        }

        public IInstrumentViewModel InstrumentViewModel
        {
            get { return _instrumentViewModel; }
            set { Set(ref _instrumentViewModel, value); }
        }

        /// <summary>
        /// Alert and InstrumentViewModel must be assigned before SetAlertInfo and UpdateMarketInfo,
        /// since both read Alert and the instrument's market or price models.
        /// </summary>
        public AlertListDataRow(Alert alert, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IInstrumentViewModel instrument, IDataFormatter dataFormatter)
            : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            Alert = alert;
            InstrumentViewModel = instrument;
            InstrumentViewModel.DataChanged += OnInstrumentDataChanged;
            // Paired with Unsubscribe in OnClose.
            InstrumentViewModel.Subscribe(this);
            SetAlertInfo();
            UpdateMarketInfo();
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent,
                ThreadOption.UIThread);
        }

        /// <summary>
        /// Accepts only an alert for the same market. A different MarketId is logged and throws
        /// NotSupportedException, because this row's instrument model and subscriptions are tied to
        /// the original market.
        /// </summary>
        public void UpdateRow(Alert alert)
        {
            if (alert.MarketId == Alert.MarketId)
            {
                //обновление деталей алерта
                Alert = alert;
                UpdateMarketInfo();
                SetAlertInfo();
            }
            else
            {
                Logger.Error($"Market Id was changed in alert. AlertId {alert.Id}, MarketId {Alert.MarketId}=>{alert.MarketId}");
                throw new NotSupportedException("MarketId was changed in alert.");
            }
        }

        public override void OnClose()
        {
            InstrumentViewModel.Unsubscribe(this);
            InstrumentViewModel.DataChanged -= OnInstrumentDataChanged;
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChangedEvent);
        }

        /// <summary>
        /// Instrument data changes only affect price-dependent values, so the alert text is not
        /// rebuilt here.
        /// </summary>
        private void OnInstrumentDataChanged(object sender, EventArgs e)
        {
            UpdateMarketInfo();
        }

        /// <summary>
        /// Refreshes both groups so that text from the formatter and the localization provider is
        /// recomputed.
        /// </summary>
        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            UpdateMarketInfo();
            SetAlertInfo();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // A language change alters the localized direction and condition text, so the alert
            // info is rebuilt along with the price notifications.
            SetAlertInfo();
            UpdateMarketInfo();
        }

        /// <summary>
        /// Обновляем рыночную информацию
        /// </summary>
        private void UpdateMarketInfo()
        {
            // DistanceAway is the absolute gap between the alert price and the side chosen by
            // PriceModel. For example, a Sell alert at 1.2050 with a bid of 1.2000 gives 0.0050,
            // and a bid of 1.2100 gives the same 0.0050.
            OnPropertyChanged(nameof(Price), nameof(DistanceAway), nameof(MarketName));
        }

        /// <summary>
        /// Обновляем информацию алерта
        /// </summary>
        private void SetAlertInfo()
        {
            // Direction is localized by the enum value, and Expiry is the description of the
            // Applicability value.
            Direction = LocalizationRegistry.CurrentProvider.GetString(Alert.Direction);
            Expiry = EnumHelper.GetDescription(Alert.Applicability, false);
            OnPropertyChanged(nameof(CreateDate), nameof(ExpiryDateTimeUtc));
            // Condition joins the localized condition type, a space, and the alert price formatted
            // for the row's market.
            Condition = LocalizationRegistry.CurrentProvider.GetString(Alert.ConditionType) + " " +
                        _dataFormatter.FormatPrice(Alert.Price, _instrumentViewModel.Market);
        }
    }
}
