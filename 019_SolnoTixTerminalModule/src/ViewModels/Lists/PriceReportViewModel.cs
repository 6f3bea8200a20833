/*
 * Builds a price report for one market over a local date range and exports the rows as PDF or
 * Excel. The autocomplete child supplies the market. Submitting fetches up to 50000 price ticks
 * for it and keeps those whose tick time, converted to local time, falls within FromDate to
 * TillDate. Submit needs a market and a FromDate not after TillDate; export needs rows and no
 * export already running. An account change resets the dates to the last 30 minutes and clears the
 * market and rows, and date-range errors reach the view through IDataErrorInfo.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.DateTimeManagement;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls;
using SolnoTix.Controls.GridView;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server.Clients;
using Prism.Events;
using SolnoTix.Services.Events;
using IxneDor.Core;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public sealed class PriceReportViewModel : ListViewModel<PriceReportDataRow>, IDataErrorInfo
    {
        internal const string IncorrectDateRangeErrorKey = "Text_IncorrectDateRange";
        /// <summary>
        /// Default width of the report window: FromDate is set this far before TillDate.
        /// </summary>
        internal static readonly TimeSpan DefaultReportTimeSpan = new TimeSpan(0, 0, 30, 0);
        internal static readonly TimeSpan MaxAllowedFromDateTimeSpan = new TimeSpan(0, 24, 0, 0);
        /// <summary>
        /// Tick count requested per submit; the date range is applied locally to what comes back,
        /// so a range reaching past those ticks yields fewer rows.
        /// </summary>
        internal const int ReportTicksCount = 50000;

        private readonly ITradingApiService _tradingService;
        private readonly IDataFormatter _dataFormatter;
        private readonly IEventAggregator _eventAggregator;
        private readonly IGridExporter _gridExporter;
        private DateTime _fromDate;
        private DateTime _tillDate;

        public AutoCompleteViewModel AutocompleteMarket { get; }

        public DateTime FromDate
        {
            get => _fromDate;
            // Each date change re-checks Submit, because validity depends on both dates.
            set { Set(ref _fromDate, value); SubmitCommand.RaiseCanExecuteChanged(); }
        }

        public DateTime TillDate
        {
            get => _tillDate;
            set { Set(ref _tillDate, value); SubmitCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Equal dates count as valid.
        /// </summary>
        private bool IsDateRangeValid => FromDate <= TillDate;

        public IGridAware GridModel { get; }

        public IAsyncCommand SubmitCommand { get; }

        public IAsyncCommand<CiGridView> ExportPdfCommand { get; }

        public IAsyncCommand<CiGridView> ExportExcelCommand { get; }

        public PriceReportViewModel(ILocalizationRegistry localizationRegistry,
            ISession sessionManager,
            IMarketsService marketsService,
            IDataFormatter dataFormatter,
            ILogger logger,
            IEventAggregator eventAggregator,
            IGridExporter gridExporter,
            ITradingApiService tradingService,
            IGridAware gridAware)
            : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            _eventAggregator = eventAggregator;
            _gridExporter = gridExporter;
            _tradingService = tradingService;
            AutocompleteMarket = AddChild(new AutoCompleteViewModel(localizationRegistry, tradingService, sessionManager, marketsService, logger, new CiDispatcherTimer(), new TagFilterBuilder(localizationRegistry)));
            // Only changes to SelectedMarketId are acted on; see OnAutocompletePropertyChanged.
            AutocompleteMarket.PropertyChanged += OnAutocompletePropertyChanged;

            GridModel = AddChild(gridAware);
            SubmitCommand = new AsyncCommand(OnSubmit, CanSubmit);
            ExportPdfCommand = new AsyncCommand<CiGridView>(OnExportPdfCommand, CanExport);
            ExportExcelCommand = new AsyncCommand<CiGridView>(OnExportExcelCommand, CanExport);

            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged);

            SetDefaults();
        }

        private bool CanSubmit()
        {
            return AutocompleteMarket.SelectedMarketId.HasValue && IsDateRangeValid;
        }

        private async Task OnSubmit()
        {
            // Cleared first, so a missing market or an empty response leaves no rows from an
            // earlier report.
            Items.Clear();

            if (!AutocompleteMarket.SelectedMarketId.HasValue)
                return;

            var reportResponse = await _tradingService.GetPriceTicks(
                AutocompleteMarket.SelectedMarketId.Value,
                ReportTicksCount);

            if (reportResponse.PriceTicks.IsEmpty())
                return;

            // Tick times are converted to local time before the range test, so they are compared
            // in the same terms as the dates entered.
            var reportDateRange = new DateRange(FromDate, TillDate);

            var prices = reportResponse.PriceTicks
                .Where(e => reportDateRange.IsInRange(_dataFormatter.ConvertToLocalTime(e.TickDate)))
                .Select(e => new PriceReportDataRow(e));

            Items.Fill(prices);
        }

        private bool CanExport(CiGridView grid)
        {
            // A running export of either kind disables both export commands.
            return HasItems && !ExportPdfCommand.InProcess && !ExportExcelCommand.InProcess;
        }

        private Task OnExportExcelCommand(CiGridView grid)
        {
            return DoExport(grid, ExportFormat.Excel);
        }

        private Task OnExportPdfCommand(CiGridView grid)
        {
            return DoExport(grid, ExportFormat.Pdf);
        }

        private Task DoExport(CiGridView grid, ExportFormat format)
        {
            return _gridExporter.Export(grid, new ExportSettings { Title = AutocompleteMarket.SearchMask, Format = format });
        }
       
        /// <summary>
        /// Export depends on HasItems, so both export commands are re-checked whenever the rows
        /// change.
        /// </summary>
        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            ExportExcelCommand.RaiseCanExecuteChanged();
            ExportPdfCommand.RaiseCanExecuteChanged();
        }

        private void OnClientAccountChanged(EventArgs args)
        {
            SetDefaults();
        }

        private void OnAutocompletePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches the typed text to a suggestion by exact name: a match sets the id, no match
            // clears it and opens the drop-down.
            if (e.PropertyName != nameof(AutoCompleteViewModel.SelectedMarketId))
                return;
            // With no suggestion list, the id is left as it is and only Submit is re-checked.
            if (AutocompleteMarket.AutoComplete != null)
            {
                // ToArray takes a snapshot of the suggestions before searching them.
                var marketNameValuePair = AutocompleteMarket.AutoComplete.ToArray()
                    .FirstOrDefault(x => x.Name == AutocompleteMarket.SearchMask);

                if (marketNameValuePair != null)
                {
                    AutocompleteMarket.SelectedMarketId = marketNameValuePair.Value;
                }
                else
                {
                    AutocompleteMarket.SelectedMarketId = null;
                    AutocompleteMarket.IsDropDownOpen = true;
                }
            }
            SubmitCommand.RaiseCanExecuteChanged();
        }

        public override void OnClose()
        {
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(OnClientAccountChanged);
            base.OnClose();
        }

        private void SetDefaults()
        {
            // Both dates are reset; FromDate is set to the default span before TillDate.
            TillDate = _dataFormatter.ConvertToLocalTime(DateTime.Now);
            FromDate = TillDate - DefaultReportTimeSpan;
            AutocompleteMarket.Clear();
            // Rows are also cleared, which in turn re-checks the export commands.
            Items.Clear();
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Both date fields report the same error, so both inputs are flagged while
                // FromDate is after TillDate; other columns never report an error.
                if (columnName == nameof(FromDate) || columnName == nameof(TillDate))
                {
                    if (!IsDateRangeValid)
                        return LocalizationRegistry.CurrentProvider.GetString(IncorrectDateRangeErrorKey);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// No object-level error is reported; only the per-field check above.
        /// </summary>
        string IDataErrorInfo.Error => null;
    }
}
