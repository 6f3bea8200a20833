/*
 * Shows a dialog when a price alert fires. Initialize stores the alert, fills the direction,
 * condition, price and triggered-time texts, sets the title and asks the instrument service for
 * the alert's market. When the market arrives, the title and price are refreshed using the
 * instrument. A localization change rebuilds the alert texts. The two commands only set
 * DialogResult. On close, a true result runs the add-alert command for the instrument with the
 * TriggeredAlert origin.
 */
using System;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Views.Docking;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class TriggeredAlertViewModel : DialogViewModel
    {
        #region Definitions

        internal const string AlertTriggeredTextKey = "TriggeredAlertView_AlertTriggered";

        internal const string TitleKey = "Alert_Title";
        #endregion

        #region Data Members

        private readonly IInstrumentService _instrumentService;

        private readonly IDataFormatter _dataFormatter;

        private readonly IInstrumentCommands _instrumentCommands;

        /// <summary>
        /// Set by Initialize and read by SetData and SetPrice.
        /// </summary>
        private AlertSignal _alert;

        private string _directionValue;

        private IInstrumentViewModel _instrument;

        private string _criterionValue;

        private string _priceValue;

        private string _alertTriggeredText;
        private string _comment;
        #endregion

        #region Properties

        public override ViewType ViewType => TerminalDialogViews.TriggeredAlert;

        public string DirectionValue
        {
            get { return _directionValue; }
            set { Set(ref _directionValue, value); }
        }

        public IInstrumentViewModel Instrument
        {
            get { return _instrument; }
            // Setting the instrument also rebuilds the title from its name.
            private set { Set(ref _instrument, value, SetTitle); }
        }

        public string CriterionValue
        {
            get { return _criterionValue; }
            private set { Set(ref _criterionValue, value); }
        }

        public string PriceValue
        {
            get { return _priceValue; }
            private set { Set(ref _priceValue, value); }
        }

        public string AlertTriggeredText
        {
            get { return _alertTriggeredText; }
            private set { Set(ref _alertTriggeredText, value); }
        }

        public string Comment
        {
            get { return _comment; }
            set { Set(ref _comment, value); }
        }

        public IDelegateCommand DismissAlertCommand { get; private set; }

        public IDelegateCommand NewAlertCommand { get; private set; }

        #endregion

        #region Construction

        public TriggeredAlertViewModel(
            ILocalizationRegistry localizationRegistry, 
            IInstrumentService instrumentService,
            IDataFormatter dataFormatter,
            IInstrumentCommands instrumentCommands) :base(localizationRegistry)
        {
            _instrumentService = instrumentService;
            _dataFormatter = dataFormatter;
            _instrumentCommands = instrumentCommands;
            DialogMaxWidth = (400);

            DismissAlertCommand = new DelegateCommandEx(OnDismissAlertCommand);
            NewAlertCommand = new DelegateCommandEx(OnNewAlertCommand);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the triggered <paramref name="alert"/> and loads its market; the price is formatted again once
        /// the market is known.
        /// </summary>
        public void Initialize(AlertSignal alert)
        {
            // Order matters: _alert must be set before SetData reads it. The first price is
            // formatted without a market because Instrument is still null at this point.
            _alert = alert;
            Comment = alert.Comment;
            SetData();
            SetTitle();

            // OnMarketLoaded sets the instrument, which refreshes the title, and then formats the
            // price again with the market.
            _instrumentService.GetModel(alert.MarketId, OnMarketLoaded, OnError);
        }

        #endregion

        #region Overrides of ViewModelBase

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // Rebuilds every localized text of the alert body, including the direction, the price
            // and the triggered text.
            SetData();
        }

        #endregion

        #region Overrides of DialogViewModelBase

        public override void OnClose()
        {
            base.OnClose();
            // Only a true result, which NewAlertCommand sets, opens the add-alert flow. A false or
            // null result does nothing more.
            if (DialogResult == true)
            {
                _instrumentCommands.AddAlertCommand.Execute(new MarketOrderParameters(
                    Instrument, Origin.TriggeredAlert));
            }
        }
        #endregion

        #region Command Execution

        private void OnNewAlertCommand()
        {
            DialogResult = true;
        }

        private void OnDismissAlertCommand()
        {
            DialogResult = false;
        }

        #endregion

        #region Private Helpers

        private void OnMarketLoaded(IInstrumentViewModel instrumentViewModel)
        {
            Instrument = instrumentViewModel;
            SetPrice();
        }

        private void SetData()
        {
            // The direction is translated by the current provider, while the condition uses its
            // enum description.
            DirectionValue = LocalizationRegistry.CurrentProvider.GetString(_alert.Direction);
            CriterionValue = EnumHelper.GetDescription(_alert.ConditionType);
            SetPrice();
            // Built as the localized prefix, one space, then the triggered date as formatted by
            // the data formatter.
            AlertTriggeredText = GetString(AlertTriggeredTextKey) + " " + _dataFormatter.FormatDate(_alert.TriggeredDate);
        }

        private void SetPrice()
        {
            // Market is null until the instrument loads, so the first call passes null to the
            // formatter.
            PriceValue = _dataFormatter.FormatPrice(_alert.Price, Instrument?.Market);
        }

        private void SetTitle()
        {
            // Before the market loads, the name falls back to empty, giving ": " followed by the
            // localized title.
            Title = (Instrument?.Name ?? string.Empty) + ": " + GetString(TitleKey);
        }

        #endregion
    }
}
