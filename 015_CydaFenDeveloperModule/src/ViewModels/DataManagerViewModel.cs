/*
 * Runs a dockable panel that manages instruments, their data series and the bars or ticks inside
 * each series, with every change persisted through the trade data provider. A series tree holds
 * the selection. When the selection changes, the handler loads the series data on demand, decides
 * whether the interval grid or the tick grid is shown, and refreshes every command that depends on
 * the selection. Instrument and series commands first confirm or edit through the interaction
 * service, then write to the provider and mirror the change in the tree. New bars and ticks are
 * typed into the PriceBar and Tick buffers, validated, copied, and added to both the loaded
 * collection and the provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.ViewModels.PropertyAdapters;
using SolnoTix.Charts;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Helpers;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Controls.Services;

namespace CydaFen.DeveloperModule.ViewModels
{
  public sealed class DataManagerViewModel : DockableViewModel, IDataErrorInfo
  {
    private readonly ITradeDataProvider _dataProvider;
    private readonly IInteractionService _interactionService;
    private readonly IStudioDockingService _dockingService;
    private readonly ILogger _loggerFacade;
    private const double DefaultWidth = 700;
    private const double DefaultHeight = 500;
    /// <summary>
    /// These flags drive which grid is shown and also serve as the can-execute tests of the add-bar
    /// and add-tick commands.
    /// </summary>
    private bool _isTickListVisible;
    private bool _isIntervalListVisible;

    #region Properties

    /// <summary>
    /// The panel size is fixed at 700 by 500 and cannot be changed through these overrides.
    /// </summary>
    public override double Width
    {
      get { return DefaultWidth; }
    }

    public override double Height
    {
      get { return DefaultHeight; }
    }

    protected override string TitleResourceKey
    {
      get { return "Resources.DevStudio_MainMenu_View_DataManager"; }
    }

    /// <summary>
    /// This is null when nothing is selected or when the selection is an instrument node. Every
    /// series command and both Validate methods check for this null and then do nothing.
    /// </summary>
    public DataSeries SelectedDataSeries
    {
      get { return SeriesTree.SelectedItem as DataSeries; }
    }

    private InstrumentView SelectedInstrument
    {
      get { return SeriesTree.SelectedItem as InstrumentView; }
    }

    public bool IsTickListVisible
    {
      get { return _isTickListVisible; }
      private set { Set(ref _isTickListVisible, value); }
    }

    public bool IsIntervalListVisible
    {
      get { return _isIntervalListVisible; }
      private set { Set(ref _isIntervalListVisible, value); }
    }

    /// <summary>
    /// PriceBar and Tick are edit buffers for the entry row. The add commands store copies of them,
    /// so a buffer object never becomes part of a collection.
    /// </summary>
    public PriceBar PriceBar { get; private set; }

    public Tick Tick { get; private set; }

    public SeriesTreeViewModel SeriesTree { get; private set; }

    public ITradeDataProvider DataProvider
    {
      get { return _dataProvider; }
    }

    public IDelegateCommand AddInstrumentCommand { get; private set; }
    public IDelegateCommand EditInstrumentCommand { get; private set; }
    public IDelegateCommand DeleteInstrumentCommand { get; private set; }
    public IDelegateCommand AddSeriesCommand { get; private set; }
    public IDelegateCommand DisplayOnChartCommand { get; private set; }
    public IDelegateCommand ImportSeriesCommand { get; private set; }
    public IDelegateCommand TestImportSeriesCommand { get; private set; }
    public IDelegateCommand DeleteSeriesCommand { get; private set; }
    public IDelegateCommand DuplicateSeriesCommand { get; private set; }

    public IDelegateCommand ExportSeriesCommand { get; private set; }
    public IDelegateCommand AddPriceBarCommand { get; private set; }
    public IDelegateCommand AddTickCommand { get; private set; }

    public bool IsDebug { get; }

    #endregion

    /// <summary>
    /// The base receives null for its other two arguments.
    /// </summary>
    public DataManagerViewModel(ITradeDataProvider dataProvider, ILocalizationRegistry localizationRegistry,
      IInteractionService interactionService, IStudioDockingService dockingService,
      IListItemFactory listItemFactory, ILogger loggerFacade)
      : base(localizationRegistry, null, null)
    {
      _dataProvider = dataProvider;
      _interactionService = interactionService;
      _dockingService = dockingService;
      _loggerFacade = loggerFacade;

      // The tree is built from the same provider, so its nodes reflect what the provider stores.
      SeriesTree = new SeriesTreeViewModel(_dataProvider, listItemFactory);
      SeriesTree.SelectedItemChanged += SeriesTreeViewModel_SelectedItemChanged;
      // The tree uses this view model as its context menu, so the menu reaches the commands
      // declared here.
      SeriesTree.ContextMenu = this;

      // AddInstrumentCommand is the only command without a can-execute test, so it is always
      // enabled. It is also the one command the selection handler does not refresh.
      AddInstrumentCommand = new DelegateCommandEx(OnAddInstrumentCommand);
      EditInstrumentCommand = new DelegateCommandEx(OnEditInstrumentCommand, IsInstrumentSelected);
      DeleteInstrumentCommand = new DelegateCommandEx(OnDeleteInstrumentCommand, IsInstrumentSelected);

      AddSeriesCommand = new DelegateCommandEx(OnAddSeriesCommand, IsInstrumentSelected);
      DisplayOnChartCommand = new DelegateCommandEx(OnDisplayOnChartCommand, IsSeriesSelected);
      ImportSeriesCommand = new DelegateCommandEx(OnImportSeriesCommand, IsSeriesSelected);
      TestImportSeriesCommand = new DelegateCommandEx(OnTestImportSeriesCommand, IsSeriesSelected);
      DeleteSeriesCommand = new DelegateCommandEx(OnDeleteSeriesCommand, IsSeriesSelected);
      DuplicateSeriesCommand = new DelegateCommandEx(OnDuplicateSeriesCommand, IsSeriesSelected);
      ExportSeriesCommand = new DelegateCommandEx(OnExportSeriesCommand, IsSeriesSelected);

      AddPriceBarCommand = new DelegateCommandEx(OnAddPriceBarCommand, CanAddPriceBarCommand);
      AddTickCommand = new DelegateCommandEx(OnAddTickCommand, CanAddTickCommand);

      // The bar buffer starts at the current time truncated to PeriodType.Hour. The tick buffer
      // keeps the full current time.
      PriceBar = new PriceBar
      {
        Date = DateTime.Now.Truncate(PeriodType.Hour)
      };
      Tick = new Tick
      {
        Date = DateTime.Now
      };

      IsDebug = false;
    }

    /// <summary>
    /// Writes a bar to the provider for the selected series and does nothing when no series is
    /// selected. If isAdd is true the bar is inserted. Otherwise the stored bar found under key is
    /// updated, so key should be the bar's date before the edit, which may differ from bar.Date.
    /// This method does not touch the in-memory series.Data.
    /// </summary>
    public void SaveBar(IPriceBar bar, DateTime key, bool isAdd)
    {
      var item = SelectedDataSeries;
      if (item == null)
      {
        return;
      }

      if (isAdd)
      {
        DataProvider.AddIntervalData(item.SeriesId, bar);
      }
      else
      {
        DataProvider.UpdateIntervalData(item.SeriesId, key, bar);
      }
    }

    /// <summary>
    /// Runs the price checks first, so price errors are still returned when no series is selected.
    /// The duplicate-date check runs only when a series is selected. Each entry pairs the name of
    /// the field at fault with a localized message.
    /// </summary>
    public List<NameStringValuePair> Validate(PriceBar bar)
    {
      var list = new List<NameStringValuePair>();
      ValidatePrices(list, bar);

      var series = SelectedDataSeries;
      if (series == null)
      {
        return list;
      }

      PriceBar foundBar;
      // Suppose a bar already stored at 10:00 is being edited. The lookup finds that same
      // instance, so no error is raised. Now suppose the buffer, or any other bar dated 10:00, is
      // checked. It is a different instance, so a "date exists" error is added against Date.
      if (((IntervalDataCollection) series.Data).TryGetValue(bar.Date, out foundBar))
      {
        if (foundBar != null && !ReferenceEquals(bar, foundBar))
        {
          list.Add(new NameStringValuePair("Date", GetString("PriceBarListControl_DateExists")));
        }
      }

      return list;
    }

    /// <summary>
    /// This is the tick counterpart of Validate(PriceBar): it checks that Bid and Ask are positive
    /// and that no other tick instance is stored at the same Date.
    /// </summary>
    public List<NameStringValuePair> Validate(Tick tick)
    {
      List<NameStringValuePair> list = new List<NameStringValuePair>();
      ValidatePrices(list, tick);

      var series = SelectedDataSeries;
      if (series == null)
      {
        return list;
      }

      Tick foundTick;
      if (((TickDataCollection) series.Data).TryGetValue(tick.Date, out foundTick))
      {
        if (foundTick != null && !ReferenceEquals(tick, foundTick))
        {
          list.Add(
            new NameStringValuePair("Date", GetString("PriceBarListControl_DateExists")));
        }
      }

      return list;
    }

    /// <summary>
    /// A single confirmation covers the whole batch. The confirmation is still shown when the array
    /// is empty. Each bar is removed from the loaded collection and then deleted from the provider
    /// by its Date, so bars are identified in storage by date alone.
    /// </summary>
    public void Delete(PriceBar[] toArray)
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      if (_interactionService.ShowConfirmationBoxForKey("ConfirmDeleteSelectedItems"))
      {
        foreach (var item in toArray)
        {
          series.Data.Remove(item);
          _dataProvider.DeleteIntervalData(series.SeriesId, item.Date);
        }
      }
    }

    /// <summary>
    /// This mirrors Delete(PriceBar[]) for ticks and deletes each stored tick by its Date.
    /// </summary>
    public void Delete(Tick[] toArray)
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      if (_interactionService.ShowConfirmationBoxForKey("ConfirmDeleteSelectedItems"))
      {
        foreach (var item in toArray)
        {
          series.Data.Remove(item);
          _dataProvider.DeleteTickData(series.SeriesId, item.Date);
        }
      }
    }

    #region Seires Tree

    /// <summary>
    /// The visibility flags must be set before the RaiseCanExecuteChanged calls, because
    /// CanAddPriceBarCommand and CanAddTickCommand read those flags.
    /// </summary>
    private void SeriesTreeViewModel_SelectedItemChanged(object sender, EventArgs e)
    {
      var selecteItem = SelectedDataSeries;

      if (selecteItem == null)
      {
        IsIntervalListVisible = false;
        IsTickListVisible = false;
      }
      else
      {
        // A series that is neither an interval nor a tick series leaves both grids hidden.
        IsIntervalListVisible = selecteItem is IntervalDataSeries;
        IsTickListVisible = selecteItem is TickDataSeries;

        // Data is loaded only on the first selection of a series. Later selections reuse the
        // collection already loaded.
        if (selecteItem.Data == null)
        {
          selecteItem.LoadData(_dataProvider);
        }
      }

      OnPropertyChanged(new[] {"SelectedDataSeries", "SelectedInstrument"});

      EditInstrumentCommand.RaiseCanExecuteChanged();
      AddSeriesCommand.RaiseCanExecuteChanged();
      DisplayOnChartCommand.RaiseCanExecuteChanged();
      ImportSeriesCommand.RaiseCanExecuteChanged();
      TestImportSeriesCommand.RaiseCanExecuteChanged();
      DeleteInstrumentCommand.RaiseCanExecuteChanged();
      DeleteSeriesCommand.RaiseCanExecuteChanged();
      DuplicateSeriesCommand.RaiseCanExecuteChanged();
      ExportSeriesCommand.RaiseCanExecuteChanged();
      AddPriceBarCommand.RaiseCanExecuteChanged();
      AddTickCommand.RaiseCanExecuteChanged();
    }

    private void OnDeleteInstrumentCommand()
    {
      var item = SelectedInstrument;
      if (item == null)
      {
        return;
      }

      // The confirmation text is built from a localized format that includes the instrument's
      // symbol.
      if (!_interactionService.ShowConfirmationBoxForText(GetString("DataManager_ConfirmDeleteInstrument", item.Symbol)))
      {
        return;
      }

      // The instrument is deleted from the provider first and only then removed from the tree.
      _dataProvider.DeleteInstrument(item.InstrumentId);

      SeriesTree.Instruments.Remove(item);
    }

    private void OnEditInstrumentCommand()
    {
      var item = SelectedInstrument;
      if (item == null)
      {
        return;
      }

      // Any result other than true counts as a cancel, and nothing is written to the provider.
      if (_interactionService.ShowPropertiesDialog<InstrumentPropertyAdapter, Instrument>(item.Instrument) 
        != true)
      {
        return;
      }

      _dataProvider.UpdateInstrument(item.Instrument);
    }

    private void OnAddInstrumentCommand()
    {
      // Starts from a default instrument. If the dialog is cancelled, nothing is stored and the
      // tree is left unchanged.
      var instrument = Instrument.CreateDefault();

      if (_interactionService.ShowPropertiesDialog<InstrumentPropertyAdapter, Instrument>(instrument) != true)
      {
        return;
      }

      _dataProvider.AddInstrument(instrument);

      SeriesTree.Instruments.Add(new InstrumentView(instrument));
    }

    private bool IsInstrumentSelected()
    {
      return SelectedInstrument != null;
    }

    private void OnExportSeriesCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // The dialog calls the callback with the chosen file name. The selected series' loaded data
      // is saved to that file.
      _interactionService.ShowSaveXmlDialog(fileName => series.Data.SaveToFile(fileName));
    }

    private void OnDuplicateSeriesCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // The prompt's validator rejects empty or whitespace names. A null result ends the command
      // without creating anything.
      string title = _interactionService.ShowPrompt("DataManger_PromptNewSeriesNameTitle", "DataManger_PromptNewSeriesName",
        name => !string.IsNullOrWhiteSpace(name));
      if (title == null)
      {
        return;
      }

      // CreateSeries receives only Type, and only Title and InstrumentId are set afterwards. No
      // other setting of the source series is carried over to the copy.
      var copy = DataSeries.CreateSeries(series.Type);
      copy.Title = title;
      copy.InstrumentId = series.InstrumentId;
      _dataProvider.AddSeries(copy);

      // The copy is placed under the tree node whose instrument id matches its own.
      var owner = SeriesTree.Instruments.FirstOrDefault(e => e.InstrumentId == copy.InstrumentId);
      owner.Series.Add(copy);

      // Source data must be loaded before cloning, because an unselected series may still hold
      // null Data.
      if (series.Data == null)
      {
        series.LoadData(_dataProvider);
      }

      // The copy's data is cloned only after AddSeries has run, and AddData then stores that
      // cloned data for the copy.
      copy.Data = (IDataSeriesCollection) ((ICloneable) series.Data).Clone();
      _dataProvider.AddData(copy);
    }

    private void OnDeleteSeriesCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // A localized text naming the series title must be confirmed before anything is deleted.
      string text = GetString("DataManager_ConfirmDeleteSeries", series.Title);
      if (!_interactionService.ShowConfirmationBoxForText(text))
      {
        return;
      }

      // The series is deleted from the provider first and then removed from its instrument's node
      // in the tree.
      _dataProvider.DeleteSeries(series.SeriesId);

      var owner = SeriesTree.Instruments.FirstOrDefault(e => e.InstrumentId == series.InstrumentId);
      owner.Series.Remove(series);
    }

    private void OnTestImportSeriesCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // The dialog supplies the chosen file name to DoTestImport for the selected series.
      _interactionService.ShowOpenXmlDialog(fileName => DoTestImport(series, fileName));
    }

    private void OnImportSeriesCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // The default extension is xml, and the filter also offers txt and csv files.
      _interactionService.ShowOpenDialog(fileName => DoImport(series, fileName),
        "xml",
        "Xml files (*.xml)|*.xml" + "|CSV Files(*.txt;*.csv)|*.TXT;*.CSV");
    }

    /// <summary>
    /// Reads the file with TestDataFormatter. Any exception only shows a warning, and the stored
    /// data is left untouched. On success, the provider's data for the series is deleted and then
    /// re-added from the new collection, which replaces it.
    /// </summary>
    private void DoTestImport(DataSeries series, string fileName)
    {
      try
      {
        series.Data = new TestDataFormatter().Read(fileName);
      }
      catch
        // Do not throw exception if fail, just inform the user
      {
        _interactionService.ShowMessageBox(GetString("DataManagerViewModel_InvalidFileFormat"), System.Windows.MessageBoxImage.Warning);
        return;
      }

      _dataProvider.DeleteData(series);
      _dataProvider.AddData(series);
    }

    /// <summary>
    /// An InvalidOperationException is reported as an invalid file format with a warning box. Any
    /// other exception is reported as a failed import with an error box. Both cases are logged, and
    /// neither changes the stored data. The specific catch must stay ahead of the general one.
    /// </summary>
    private void DoImport(DataSeries series, string fileName)
    {
      try
      {
        series.LoadFromFile(fileName);
      }
      catch (InvalidOperationException ex)
        // Do not throw exception if fail, just inform the user
      {
        _interactionService.ShowMessageBox(GetString("DataManagerViewModel_InvalidFileFormat"), System.Windows.MessageBoxImage.Warning);
        _loggerFacade.Warning(ex.ToString());
        return;
      }
      catch (Exception ex)
      {
        _interactionService.ShowErrorBox(GetString("DataManagerViewModel_ImportFail"));
        _loggerFacade.Warning(ex.ToString());
        return;
      }

      // After a successful load, the stored data is replaced the same way as in DoTestImport.
      _dataProvider.DeleteData(series);
      _dataProvider.AddData(series);
    }

    private void OnDisplayOnChartCommand()
    {
      var series = SelectedDataSeries;
      if (series == null)
      {
        return;
      }

      // Opens a chart document whose state points at this series id and starts at the tick period.
      _dockingService.OpenDocument(DataChartState.Create(series.SeriesId));
    }

    private bool IsSeriesSelected()
    {
      return SelectedDataSeries != null;
    }

    private void OnAddSeriesCommand()
    {
      var instrument  = SelectedInstrument;
      if (instrument == null)
      {
        return;
      }

      // A new series defaults to a daily period and is bound to the selected instrument before the
      // dialog opens.
      var series = new DataSeries
      {
        Type = PeriodType.Day,
        InstrumentId = instrument.InstrumentId
      };

      if (_interactionService.ShowPropertiesDialog<DataSeriesPropertyAdapter, DataSeries>(series) != true)
      {
        return;
      }

      _dataProvider.AddSeries(series);

      // The tree receives the series as the provider returns it for the new SeriesId, not the
      // instance that was edited in the dialog.
      instrument.Series.Add(_dataProvider.GetDataSeries(series.SeriesId));
    }

    #endregion

    #region Tick DataGrid

    /// <summary>
    /// This is enabled only while the tick grid is shown, which means a tick series is selected.
    /// </summary>
    private bool CanAddTickCommand()
    {
      return IsTickListVisible;
    }

    private void OnAddTickCommand()
    {
      var selectedItem = SelectedDataSeries;
      if (selectedItem == null)
      {
        return;
      }

      // The buffer itself is never in the collection, so a buffer dated the same as any stored
      // tick is always flagged as a duplicate.
      var validationResults = Validate(Tick);
      if (validationResults.Count > 0)
      {
        // The error messages are joined one per line using the Value member of each pair.
        _interactionService.ShowMessageBox(StringUtility.Join(validationResults, "\n", "Value"),
          System.Windows.MessageBoxImage.Exclamation);
        return;
      }

      // A new Tick is built from the buffer, so the buffer can be edited for the next entry
      // without changing the stored tick.
      var tic = new Tick(Tick);
      selectedItem.Data.Add(tic);
      DataProvider.AddTickData(selectedItem.SeriesId, tic);
    }

    #endregion

    #region PriceBar DataGrid

    /// <summary>
    /// This is enabled only while the interval grid is shown, which means an interval series is
    /// selected.
    /// </summary>
    private bool CanAddPriceBarCommand()
    {
      return IsIntervalListVisible;
    }

    private void OnAddPriceBarCommand()
    {
      var selectedItem = SelectedDataSeries;
      if (selectedItem == null)
      {
        return;
      }

      var validationResults = Validate(PriceBar);
      if (validationResults.Count > 0)
      {
        _interactionService.ShowMessageBox(StringUtility.Join(validationResults, "\n", "Value"),
          System.Windows.MessageBoxImage.Exclamation);
        return;
      }

      // As with ticks, a new bar built from the buffer is what gets added to the collection and
      // the provider.
      var bar = new PriceBar(PriceBar);
      selectedItem.Data.Add(bar);
      DataProvider.AddIntervalData(selectedItem.SeriesId, bar);
    }

    #endregion

    #region Validation

    /// <summary>
    /// Zero and negative prices each add an error against their field, so a tick with both prices
    /// at 0 yields two entries.
    /// </summary>
    private void ValidatePrices(List<NameStringValuePair> list, Tick tic)
    {
      if (tic.Bid <= 0)
      {
        list.Add(new NameStringValuePair("Bid", GetString("PriceBarListControl_PriceGreaterZero")));
      }

      if (tic.Ask <= 0)
      {
        list.Add(new NameStringValuePair("Ask", GetString("PriceBarListControl_PriceGreaterZero")));
      }
    }

    /// <summary>
    /// Each non-positive price adds its own entry, so a bar with all four prices at 0 gets four
    /// entries before the range checks run.
    /// </summary>
    private void ValidatePrices(List<NameStringValuePair> list, PriceBar bar)
    {
      if (bar.Low <= 0)
      {
        list.Add(
          new NameStringValuePair("Low", GetString("PriceBarListControl_PriceGreaterZero")));
      }
      if (bar.High <= 0)
      {
        list.Add(
          new NameStringValuePair("High", GetString("PriceBarListControl_PriceGreaterZero")));
      }
      if (bar.Close <= 0)
      {
        list.Add(
          new NameStringValuePair("Close", GetString("PriceBarListControl_PriceGreaterZero")));
      }
      if (bar.Open <= 0)
      {
        list.Add(
          new NameStringValuePair("Open", GetString("PriceBarListControl_PriceGreaterZero")));
      }

      // If building the range from Low and High throws ArgumentException, one Low error is added
      // and the Open and Close range checks are skipped.
      Range<decimal> range;
      try
      {
        range = new Range<decimal>(bar.Low, bar.High);
      }
      catch (ArgumentException)
      {
        list.Add(new NameStringValuePair("Low", GetString("PriceBarListControl_LowGreterHigh")));
        return;
      }

      // For example, with Low 10, High 12, Open 11 and Close 13, only the Close error is added.
      if (!range.IsInRange(bar.Close))
      {
        list.Add(
          new NameStringValuePair("Close", GetString("PriceBarListControl_CloseNotInRange")));
      }
      if (!range.IsInRange(bar.Open))
      {
        list.Add(
          new NameStringValuePair("Open", GetString("PriceBarListControl_OpenNotInRange")));
      }
    }

    #endregion

    #region IDataErrorInfo

    /// <summary>
    /// No per-column or object-level error is ever reported through IDataErrorInfo. All validation
    /// happens in the Validate methods that the add commands call.
    /// </summary>
    string IDataErrorInfo.this[string columnName]
    {
      get
      {
        return null;
      }
    }

    string IDataErrorInfo.Error
    {
      get { return string.Empty; }
    }

    #endregion
  }
}
