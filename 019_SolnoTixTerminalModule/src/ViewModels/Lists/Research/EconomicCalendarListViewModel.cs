/*
 * Loads economic calendar entries for a user-chosen start and end date and exposes them as rows.
 * The view command sets IsBusy, which disables the command and shows the loading message, then
 * asks the FTP facade for the period. The success or error callback clears IsBusy, and on success
 * each record is wrapped in a row and handed to Items.Fill. Date validity is reported through
 * IDataErrorInfo and also gates the command.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Research
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using IxneDor;
    using IxneDor.Helpers;
    using GALVENO.UI.Business;
    using GALVENO.UI.Commands;
    using IxneDor.Interfaces;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Interfaces;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.UI.Business;
    using SolnoTix.UI.ViewModels;
    using SolnoTix.Controls.Commands;
    using ForexTrader.Services;
    using ForexTrader.Services.Data;
    using Microsoft.Practices.Prism.Events;

    #endregion Using

    public class EconomicCalendarListViewModel : CommonListViewModel<EconomicCalendarListDataRow>, IDataErrorInfo
    {
        #region Private Members

        private const string IncorrectDateRangeErrorKey = "Text_IncorrectDateRange";
        private const string DataLoadingMessageKey = "Watchlist_MarketInfo_LoadingPrompt";
        private const string NoDataLoadedMessageKey = "InstrumentChart_NoData";

        private readonly IDataFormatter _dataFormatter;
        private readonly IFtpFacade _ftpFacade;
        /// <summary>
        /// Static, so every instance of this view model gets the same collection in its constructor
        /// and sees rows filled by any of them.
        /// </summary>
        private static readonly ViewModelObservableCollection<EconomicCalendarListDataRow> Data = new ViewModelObservableCollection<EconomicCalendarListDataRow>();

        private DateTime _startDate;

        internal static readonly string StartDatePropertyName = PropertyName.For<EconomicCalendarListViewModel>(p => p.StartDate);

        private DateTime _endDate;

        internal static readonly string EndDatePropertyName = PropertyName.For<EconomicCalendarListViewModel>(p => p.EndDate);

        private string _dataLoadingMessage;

        private static readonly string DataLoadingMessagePropertyName = PropertyName.For<EconomicCalendarListViewModel>(p => p.DataLoadingMessage);

        private bool _isBusy;

        private static readonly string IsBusyPropertyName = PropertyName.For<EconomicCalendarListViewModel>(p => p.IsBusy);

        #endregion Private Members

        #region Properties

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // Both names are raised so that the binding on the other date checks its
                // IDataErrorInfo error again; SpecifyKind only relabels the value as local time
                // without converting it.
                Set(ref _startDate, DateTime.SpecifyKind(value, DateTimeKind.Local), StartDatePropertyName, EndDatePropertyName);
                ViewCommand.RaiseCanExecuteChanged();
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                Set(ref _endDate, DateTime.SpecifyKind(value, DateTimeKind.Local), EndDatePropertyName, StartDatePropertyName);
                ViewCommand.RaiseCanExecuteChanged();
            }
        }

        public string DataLoadingMessage
        {
            get { return _dataLoadingMessage; }
            protected set { Set(ref _dataLoadingMessage, value, DataLoadingMessagePropertyName); }            
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(ref _isBusy, value, OnIsBusyChanged, IsBusyPropertyName); }
        }

        private bool IsDateRangeValid { get { return StartDate <= EndDate; } }

        public IDelegateCommand ViewCommand { get; private set; }
        
        #endregion Properties

        public EconomicCalendarListViewModel(IFtpFacade ftpFacade, ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator, IDataFormatter dataFormatter) : base(localizationRegistry, eventAggregator)
        {
            Items = Data;
            AddModel(Items);

            _ftpFacade = ftpFacade;
            _dataFormatter = dataFormatter;

            // The fields are set directly because the date setters call ViewCommand, which is
            // still null at this point. With a current time of day D at 15:00, the default range
            // runs from D-1 at 00:00 to D+14 at 00:00.
            _startDate = DateTime.Now.AddDays(-1).Date;
            _endDate = DateTime.Now.AddDays(14).Date;

            ViewCommand = new DelegateCommandEx(OnViewCommand, CanViewCommand);
        }

        public void UpdateRows()
        {
            // IsBusy is not set here, so a call that bypasses the view command, such as the first
            // load from EconomicCalendarViewModel, shows no loading message.
            _ftpFacade.GetEconomicCalendarForPeriod(_startDate, _endDate, OnDataReceived, OnError);
        }

        private void OnViewCommand()
        {
            IsBusy = true;
            UpdateRows();
        }

        private bool CanViewCommand()
        {
            // Equal dates count as valid, so a single-day range is allowed; the command stays
            // disabled while a request is pending or while StartDate is later than EndDate.
            return !IsBusy && IsDateRangeValid;
        }

        private void OnIsBusyChanged()
        {
            ViewCommand.RaiseCanExecuteChanged();
            // The loading prompt shows while busy. Once busy is cleared, by data or by an error,
            // the text falls back to the no-data message.
            DataLoadingMessage = _isBusy ? GetString(DataLoadingMessageKey) : GetString(NoDataLoadedMessageKey);
        }

        private void OnDataReceived(IEnumerable<EconomicCalendarData> data)
        {
            IsBusy = false;
            // IsBusy is cleared before the rows are built. Each row receives the formatter and the
            // registry so it can format its date again after a language change.
            Items.Fill(data.Select(e => new EconomicCalendarListDataRow(e, _dataFormatter, LocalizationRegistry)));
        }

        public void OnError(ErrorDTO obj)
        {
            // On failure only the busy state is cleared, which enables the command again; the
            // existing rows stay as they were.
            IsBusy = false;
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Both date properties get the same message because the error comes from the pair.
                // Any other column, or a valid range, yields null, which means no error.
                if (columnName == StartDatePropertyName || columnName == EndDatePropertyName)
                {
                    if (!IsDateRangeValid)
                        return GetString(IncorrectDateRangeErrorKey);
                }
                return null;
            }
        }

        string IDataErrorInfo.Error
        {
            // No object-level error is reported; all validation is per property.
            get { return null; }
        }
    }
}
