/*
 * Drives the backtest settings dialog. The user picks a market through the autocomplete child
 * model, then an interval, a date range or all history, a trading system and a quantity.
 * Submitting first raises Calculated with an empty result and loads the market and its mid-price
 * bars for the chosen period. When AllHistory is off, the bars are trimmed to the range. The test
 * then runs at once with the stored settings, or after the trading system's properties dialog is
 * confirmed. Selecting another trading system discards the stored settings. Date-range errors are
 * reported through IDataErrorInfo on From and To.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using IxneDor;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.DateTimeManagement;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using SolnoTix.UI.Business.BarData;
using SolnoTix.UI.ViewModels.Indicators;
using SolnoTix.UI.ViewModels.Indicators.Properties;
using SolnoTix.UI.Views.Dialogs;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public sealed class SettingsModel : ViewModelBase, ISettingsModel, IDataErrorInfo
    {
        private const string BackTestFailedKey = "BackTest_Failed";
        internal const string IncorrectDateRangeKey = "Text_IncorrectDateRange";

        private readonly IDataSeriesService _dataSeriesService;
        private readonly IInteractionService _interactionService;
        private readonly IMarketsService _marketsService;
        private readonly IBackTestDataSource _backTestDataSource;

        private ApiMarketInformationDTO _market;
        private IDataBar[] _bars;

        /// <summary>
        /// Equal From and To pass. With AllHistory set the dates are not compared at all, so both
        /// CanSubmitCommand and the From/To error text ignore them.
        /// </summary>
        private bool IsDateRangeValid
        {
            get { return AllHistory || From <= To; }
        }

        #region Properties.

        public SolnoTix.TerminalModule.ViewModels.AutoCompleteViewModel AutoComplete { get; }
        public IntervalInfo[] Intervals { get; }

        private IntervalInfo _selectedInterval;

        public IntervalInfo SelectedInterval
        {
            get { return _selectedInterval; }
            set { Set(ref _selectedInterval, value); }
        }

        private string _parameters;

        public string Parameters
        {
            get { return _parameters; }
            private set { Set(ref _parameters, value); }
        }

        private bool _allHistory;

        public bool AllHistory
        {
            get { return _allHistory; }
            // From and To are notified along with AllHistory so bound validation asks
            // IDataErrorInfo again. The range error can then appear or clear when the dates start
            // or stop mattering.
            set { Set(ref _allHistory, value, "From", "To", "AllHistory"); }
        }

        public DateTime MaxDate { get; }

        private DateTime _from;

        public DateTime From
        {
            get { return _from; }
            // Both dates are notified because the error on either one depends on the other.
            set { Set(ref _from, value, "From", "To"); }
        }

        private DateTime _to;

        public DateTime To
        {
            get { return _to; }
            set { Set(ref _to, value, "From", "To"); }
        }

        public TradingSystemItem[] TradingSystems { get; }

        private TradingSystemItem _selectedTradingSystem;

        public TradingSystemItem SelectedTradingSystem
        {
            get { return _selectedTradingSystem; }
            set { Set(ref _selectedTradingSystem, value); }
        }

        private IDictionary<string, object> _settings;

        public IDictionary<string, object> Settings
        {
            get { return _settings; }
            // Assigning runs OnSettingsChanged, which rebuilds the Parameters text from the new
            // dictionary.
            private set { Set(ref _settings, value, OnSettingsChanged); }
        }

        private decimal _quantity;

        public decimal Quantity
        {
            get { return _quantity; }
            set { Set(ref _quantity, value); }
        }

        #endregion

        #region Commands.

        public event EventHandler<BackTestResultEventArgs> Calculated;
        public IAsyncCommand SubmitCommand { get; }
        public ICommand EditSettingsCommand { get; }

        #endregion

        public SettingsModel(
            ILocalizationRegistry localizationRegistry,
            IListItemFactory listItemFactory,
            ITradingSystemCategorizer tradingSystemCategorizer,
            IInteractionService interactionService,
            IMarketsService marketsService,
            IDataSeriesService dataSeriesService,
            AutoCompleteViewModel autoCompleteModel,
            IBackTestDataSource backTestDataSource,
            ITimeService timeService)
            : base(localizationRegistry)
        {
            _interactionService = interactionService;
            _marketsService = marketsService;
            _dataSeriesService = dataSeriesService;
            _backTestDataSource = backTestDataSource;

            // The latest pickable date is one day after the current time.
            MaxDate = timeService.Now.AddDays(1);

            // Default values.
            _from = timeService.Now.AddDays(-4);
            // The default range is the last four days up to now. The backing fields are written
            // directly rather than through the setters.
            _to = timeService.Now;

            // The dirty flag is raised when the market changes and cleared after a successful
            // Compute.
            TrackIsDirty = true;

            // SubmitCommand has to exist before any setter runs, such as Quantity and
            // SelectedInterval below, because the OnPropertyChanged override calls
            // RaiseCanExecuteChanged on it.
            SubmitCommand = new AsyncCommand(OnSubmitCommand, CanSubmitCommand);
            EditSettingsCommand = new DelegateCommandEx(OnEditSettingsCommand);

            Quantity = 50;

            AutoComplete = autoCompleteModel;
            AutoComplete.PropertyChanged += Autocomplete_PropertyChanged;

            // Every trading system in the All category becomes a list item and is attached as a
            // child.
            TradingSystems = AddChild(tradingSystemCategorizer
                .GetObjects(ItemCategory.All)
                .Select(e => new TradingSystemItem(e))
                .ToArray());
            // Assigned to the field, so the OnPropertyChanged branch that clears Settings does not
            // run during construction.
            _selectedTradingSystem = TradingSystems.FirstOrDefault();

            // Tick periods are left out of the interval choices.
            Intervals = AddChild(listItemFactory.CreateIntervals()
                .Where(e => e.Period != PeriodType.Tick)
                .ToArray());

            // Fifteen minutes is the default. If no such interval exists this is null, and
            // CanSubmitCommand stays false until one is chosen.
            SelectedInterval = Intervals.FirstOrDefault(e => e.Period == PeriodType.MinX15);
        }

        /// <summary>
        /// The market choice lives on the child autocomplete model, whose changes do not pass
        /// through this model's OnPropertyChanged. So this handler marks the model dirty and
        /// re-evaluates the submit command itself.
        /// </summary>
        private void Autocomplete_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedMarketId")
            {
                SetDirty();
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Every property change re-evaluates whether submit is allowed. Switching the trading
        /// system drops Settings, because those values belong to the previous system's parameters.
        /// Parameters ends up null rather than the empty string OnSettingsChanged sets, because it
        /// is assigned last.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            SubmitCommand.RaiseCanExecuteChanged();

            if (args.PropertyName == "SelectedTradingSystem")
            {
                Settings = null;
                Parameters = null;
            }
        }

        /// <summary>
        /// Produces one "Name=value" line per adapter parameter, looked up by PropertyName. For
        /// example, a parameter named Period whose property holds 14 gives "Period=14". Settings
        /// must contain every parameter's PropertyName, otherwise the indexer throws. Null or empty
        /// settings yield an empty string.
        /// </summary>
        private void OnSettingsChanged()
        {
            if ((Settings == null) || Settings.Count == 0)
            {
                Parameters = string.Empty;
                return;
            }

            var sb = new StringBuilder();
            foreach (IParameter parameter in SelectedTradingSystem.Adapter.Parameters)
            {
                object value = Settings[parameter.PropertyName];
                sb.AppendLine(string.Format("{0}={1}", parameter.Name, value));
            }
            Parameters = sb.ToString();
        }

        private void OnEditSettingsCommand()
        {
            // Stores the confirmed properties without running a test.
            EditSettings(parts => Settings = parts.Propeties);
        }

        /// <summary>
        /// A null market id counts as 0, so a market must be selected with a positive id.
        /// </summary>
        private bool CanSubmitCommand()
        {
            return (SelectedTradingSystem != null) &&
                    (SelectedInterval != null) &&
                    (AutoComplete.SelectedMarketId.GetValueOrDefault() > 0) &&
                    IsDateRangeValid;
        }

        private async Task OnSubmitCommand()
        {
            // Clears the previous result in the view before the awaited loads start.
            Calculated?.Invoke(this, BackTestResultEventArgs.EmptyResult);

            // Market.
            _market = await _marketsService.GetMarketAsync(AutoComplete.SelectedMarketId.GetValueOrDefault());

            // Data bars.
            DateRange reportDateRange = AllHistory ? DateRange.Empty : new DateRange(From, To).ToUniversalTime();
            // With AllHistory an empty DateRange is requested. Otherwise From and To are converted
            // to UTC before the request.
            _bars = await _dataSeriesService.GetSeries(_market.MarketId, SelectedInterval.Period, PriceType.Mid, reportDateRange);
            // The returned bars are filtered again with the same range, so only bars whose Date
            // IsInRange reach the computation.
            if (!AllHistory)
            {
                _bars = _bars
                    .Where(e => reportDateRange.IsInRange(e.Date))
                    .ToArray();
            }

            // Show settings dialog.
            if (Settings != null)
            {
                // Settings already chosen for this trading system are reused without showing the
                // dialog.
                Compute();
            }
            else
            {
                // On the first run for a system, the computation happens inside the dialog's
                // submit callback, after the confirmed properties are stored.
                EditSettings((TradingSystemParts parts) =>
                {
                    Settings = parts.Propeties;
                    Compute();
                });
            }
        }

        /// <summary>
        /// Only From and To can carry an error, and only while the range is invalid. An empty
        /// string means no error.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if ((columnName == "From") || (columnName == "To"))
                {
                    if (!IsDateRangeValid)
                    {
                        return GetString(IncorrectDateRangeKey);
                    }
                }

                return string.Empty;
            }
        }

        string IDataErrorInfo.Error
        {
            // No object-level error is reported.
            get { return null; }
        }

        /// <summary>
        /// Opens the properties-only view for the selected adapter with empty line-template arrays.
        /// The dialog calls onSubmit with the parts the user confirmed.
        /// </summary>
        private void EditSettings(SubmitTradingSystemDelegate onSubmit)
        {
            _interactionService
                .ShowDialog<TradingSystemPropertiesOnlyView, TradingSystemPropertiesViewModel>
                (viewModel => viewModel.Initialize(SelectedTradingSystem.Adapter, onSubmit, new NamedLineTemplate[0], new ValuedLineTemplate[0]));
        }

        /// <summary>
        /// Uses the market and bars loaded by the last submit, passing Quantity and a fixed 10000
        /// to the data source. The dirty flag is cleared only on success. A result with no trades
        /// is sent as EmptyResult. On an exception the error is logged and an error box is shown,
        /// and Calculated is not raised again.
        /// </summary>
        private void Compute()
        {
            try
            {
                BackTestResult result = _backTestDataSource.Build(_market, _bars, SelectedTradingSystem.Adapter, Settings, Quantity, 10000);
                
                ResetDirty();

                Calculated?.Invoke(this, result.Trades.IsEmpty() ? BackTestResultEventArgs.EmptyResult : new BackTestResultEventArgs(result));
            }
            catch (Exception e)
            {
                Logger.Error(e);
                _interactionService.ShowErrorBox(GetString(BackTestFailedKey));
            }
        }
    }
}
