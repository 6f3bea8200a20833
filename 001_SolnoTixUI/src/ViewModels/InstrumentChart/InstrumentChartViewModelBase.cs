/*
 * Drives one instrument chart panel: it holds the chart's market, interval, chart type, price
 * type, bars, drawn objects and frames, and turns menu and toolbar commands into calls on
 * per-chart services taken from an IChartBootstrapper. The constructor builds commands and default
 * selections, Initialize then wires those services and the chart-local event subscriptions, and
 * OnStateChanged restores a saved ChartState that GetCurrentState later writes back. Incoming bars
 * are kept raw and converted for display by the chart type service, so a change of chart type or
 * template reconverts them. Drawn objects are stored in the state per instrument id, while
 * algorithm-bound objects sit under one shared key so they follow market changes. OnClose undoes
 * the subscriptions and disposes the runners and the bootstrapper.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Docking;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.Data;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.Business.Events.Arguments;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters;
using SolnoTix.UI.Views.Dialogs;
using LightInject;
using Prism.Events;
using Prism.Logging;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

#endregion

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
	/// <summary>
	/// Base class for InstrumentChartViewModel
	/// </summary>
	public abstract partial class InstrumentChartViewModelBase : StatefulViewModel<ChartState>,
			IInstrumentChartViewModel, IAlertRuntime, IReportDataSource
	{
		#region Fields

		/// <summary>
		/// Localization key for the confirmation shown before selected objects are deleted;
		/// internal so other chart classes can ask the same question.
		/// </summary>
		internal const string DeleteConfirmationKey = "ContextMenuProcessor_DeleteConfirmation";
		internal const string DeleteAllDrawingsConfirmationKey = "InstrementChart_DeleteAllDrawings_Confirmation";

		private const string ChartPropertiesKey = "ChartTemplateName_ChartProperties";
		private const string DeleteAllQuestionKey = "ContextMenuProcessor_DeleteAllQuestion";
		private const string UnknownMarketKey = "InstrumentChart_UnknownMarket";
		/// <summary>
		/// Key in State.Objects for the algorithm-bound objects (indicators, trading systems and
		/// their balloons) that stay on the chart whatever the market. It shares the dictionary
		/// with instrument ids, so an instrument whose id equals int.MinValue would overwrite this
		/// entry.
		/// </summary>
		private const int CommonObjectStateKey = int.MinValue;


		/// <summary>
		/// Maps a chart object type to the localization key of its display name;
		/// GetDeleteAllConfirmationMessage indexes it directly, so every type offered for deletion
		/// by type must have an entry.
		/// </summary>
		private static readonly Dictionary<Type, string> ChartObjectKeys = ChartPropertiesConstants.ChartObjects.ChartObjectKeys;
		private static readonly IDataBar[] EmptyBars = ArrayUtility<IDataBar>.Empty;

		private readonly InspectionDataChangedEvent _inspectionDataChangedEvent;
		private readonly IDockingService _dockingService;
		private readonly ITradingInfoUtilityService _tradingInfoUtilityService;
		private readonly ITradingUtilityService _tradingUtilityService;
		private readonly IDataInspectionProperties _dataInspectionProperties;
		/// <summary>
		/// Chart types offered for tick intervals: a subset of _allChartTypes limited to Lines and
		/// Bars by InitChartTypes.
		/// </summary>
		private ChartTypeInfo[] _tickChartTypes;
		private ChartTypeInfo[] _allChartTypes;

		/// <summary>
		/// Chart type remembered for the tick family of intervals, restored when the user switches
		/// back to a tick interval.
		/// </summary>
		private ChartTypeInfo _selectedTickChartType;
		/// <summary>
		/// Chart type remembered for the non-tick family, restored when leaving a tick interval;
		/// the name is used as it stands.
		/// </summary>
		private ChartTypeInfo _selectedNotTickTickChartType;
		/// <summary>
		/// Bars as last delivered, before conversion; ComputeBars feeds them back through the Bars
		/// setter so a new chart type or template can reconvert them.
		/// </summary>
		private IDataBar[] _realBars;
		/// <summary>
		/// Raw bar index shown in the data inspection window; it follows the cursor only while
		/// TrackCursorMovements is on and is reset to 0 otherwise.
		/// </summary>
		private int _inspectedBarIndex;

		/// <summary>
		/// Factory for komponents initialization for chart
		/// </summary>
		private IChartBootstrapper _chartBootstrapper;

		/// <summary>
		/// Set once by the constructor; used for message boxes, confirmations and dialogs.
		/// </summary>
		protected ITraderInteractionService InteractionService { get; private set; }
		protected IDataFormatter DataFormatter { get; private set; }
		protected IListItemFactory ListItemFactory { get; private set; }
		/// <summary>
		/// Taken from the bootstrapper in Initialize; until then it is null and cursor events
		/// cannot be handled.
		/// </summary>
		protected IBarService BarService { get; set; }

		/// <summary>
		/// Handle different events (ex. cursor changed event).
		/// </summary>
		private IEventHandlerService _eventHandlerService;
		
		/// <summary>
		/// The zoom, display settings and context menu services are all assigned in Initialize, so
		/// commands that use them must not run before it.
		/// </summary>
		private IZoomService _zoomService;
		private IDisplaySettingsService _displaySettingsService;
		private IContextMenuProvider _contextMenuProvider;

		private readonly TemplatesViewModel _templatesModel;
		private IndicatorsViewModel _indicatorsModel;
		private TradingSystemsViewModelBase _tradingSystemsModel;
		private NameValuePair<PriceType>[] _priceTypes;

		private IMarket _market;
		private IDataBar _selectedBar;
		private DateTime? _cursorDate;
		private string _cursorDateValue;
		private decimal? _cursorValue;
		private string _cursorValueValue;
		private IEnumerable<IntervalInfo> _intervals;
		private IntervalInfo _selectedInterval;
		private PeriodType _highLowPeriod;
		private IEnumerable<ChartTypeInfo> _chartTypes;
		private ChartTypeInfo _selectedChartType;
		private bool _isChartVisible;
		private DateTime _currentTime;
		private string _currentTimeValue;
		private ITick _tick;
		private int _barIndex;
		private PriceType _selectedPriceType;
		/// <summary>
		/// Tick that preceded the current one, exposed to alerts as IAlertRuntime.PrevTick; on the
		/// very first tick it equals the current tick.
		/// </summary>
		private ITick _prevTick;

		#endregion

		#region Properties

		public ITemplatesViewModel TemplatesModel
		{
			get { return _templatesModel; }
		}

		public string TemplateName
		{
			get { return _templatesModel.TemplateKey; }
		}

		/// <summary>
		/// Model for printing current chart
		/// </summary>
		public PrintingViewModel PrintingModel { get; private set; }

		/// <summary>
		/// Model for managing the indicators of this chart.
		/// </summary>
		public IndicatorsViewModel IndicatorsModel
		{
			get { return _indicatorsModel; }
			protected set
			{
				_indicatorsModel = value;
				_indicatorsModel.AlgorithmChanged += OnIndicatorChanged;
				AddModel(_indicatorsModel);
			}
		}

		/// <summary>
		/// Model for Managing the trading systems of this chart.
		/// </summary>
		public TradingSystemsViewModelBase TradingSystemsModel
		{
			get { return _tradingSystemsModel; }
			protected set
			{
				_tradingSystemsModel = value;
				_tradingSystemsModel.AlgorithmChanged += OnTradingSystemChanged;
				AddModel(_tradingSystemsModel);
			}
		}

		/// <summary>
		/// A chart panel never offers to clear its content.
		/// </summary>
		public override bool CanClearContent { get { return false; } }

		/// <summary>
		/// True if contains visible data inspection window.
		/// </summary>
		public bool IsInspected { get; internal set; }

		/// <summary>
		/// Displayed for current chart type.
		/// </summary>
		public override double Width
		{
			// Fixed default panel size of 800 by 400, independent of chart type.
			get { return 800; }
		}

		/// <summary>
		/// Displayed for current chart type.
		/// </summary>
		public override double Height
		{
			get { return 400; }
		}

		/// <summary>
		/// Largest central bar index the chart can scroll to; 0 while no display settings service
		/// exists, i.e. before Initialize.
		/// </summary>
		public int MaxScrollIndex
		{
			get
			{
				return _displaySettingsService?.GetMaxCentralIndex() ?? 0;
			}
		}

		public NameValuePair<PriceType>[] PriceTypes
		{
			get { return _priceTypes; }
			set { Set(ref _priceTypes, value); }
		}

		/// <summary>
		/// Requests redrawing of the chart.
		/// </summary>
		public IDrawRequestor DrawRequestor { get; private set; }

		/// <summary>
		/// Container for each chart
		/// </summary>
		public IServiceLocator ServiceLocator { get; private set; }


		/// <summary>
		/// Chart views
		/// </summary>
		public IChartView View { private get; set; }

		/// <summary>
		/// Selected market/instrument.
		/// </summary>
		public IMarket Market
		{
			get { return _market; }
			protected set
			{
				if (Set(ref _market, value, OnMarketChanged))
				{
					OnPropertyChanged(nameof(Title));
				}
			}
		}

		public BarType BarType
		{
			get { return ChartTypeService.BarType; }
		}

		/// <summary>
		/// Market Id. 
		/// Could be changed if CanChangeMarketId allows it; a change calls OnMarketIdChanged.
		/// </summary>
		public int MarketId
		{
			get
			{
				return State.InstrumentId;
			}
			set
			{
				if (State.InstrumentId == value)
				{
					return;
				}
				if (!CanChangeMarketId())
				{
					throw new InvalidOperationException("Can't change market");
				}
				var prevMarketId = State.InstrumentId;
				State.InstrumentId = value;
				OnMarketIdChanged(prevMarketId, value);
			}
		}

		/// <summary>
		/// Bar inspected by user.
		/// </summary>
		public IDataBar SelectedBar
		{
			get { return _selectedBar; }
			set { if (Set(ref _selectedBar, value))OnPropertyChanged(nameof(SelectedBarInfo)); }
		}

		/// <summary>
		/// Bar text to show data inspection.
		/// </summary>
		public string SelectedBarInfo
		{
			get
			{
				return _selectedBar != null
						 ? ChartTypeService.InspectionDataProvider.GetBarText(_selectedBar)
						 : string.Empty;
			}
		}

		public IIndicatorRunner IndicatorRunner { get; }
		public ITradingSystemRunner TradingSystemRunner { get; }

		public bool IsAlorithmVisible
		{
			get { return ChartTypeService.HasAlgorithms; }
		}

		/// <summary>
		/// Current event handler type (cursor or not)
		/// </summary>
		public EventHandlerType EventHandler
		{
			get { return _eventHandlerService.GetHandler(); }
			set
			{
				_eventHandlerService.SetHandler(value);
				Template.AppearanceTemplates.ShowHide.ShowCrossHair = value == EventHandlerType.Crosshair;
				OnPropertyChanged(nameof(EventHandler), nameof(EventHandlerName), nameof(SelectedBarInfo));
			}
		}

		/// <summary>
		/// Current event handler name
		/// </summary>
		public string EventHandlerName
		{
			get { return EventHandler.ToString(); }
		}

		/// <summary>
		/// The getter tolerates a missing template and reports false; the setter needs a template
		/// and only notifies on a real change. The other template-backed toggles below follow the
		/// same pattern.
		/// </summary>
		public bool IsGridLinesVisible
		{
			get { return Template?.AppearanceTemplates?.ShowHide?.ShowGridLines ?? false; }
			set
			{
				if (Template.AppearanceTemplates.ShowHide.ShowGridLines != value)
				{
					Template.AppearanceTemplates.ShowHide.ShowGridLines = value;
					OnPropertyChanged(nameof(IsGridLinesVisible));
				}
			}
		}

		/// <summary>
		/// Unlike the grid lines, a missing template reports this level as visible (true).
		/// </summary>
		public bool IsHorizontalLinePriceLevelVisible
		{
			get { return Template?.AppearanceTemplates?.ShowHide?.ShowHorizontalLinePriceLevel ?? true; }
			set
			{
				if (Template.AppearanceTemplates.ShowHide.ShowHorizontalLinePriceLevel != value)
				{
					Template.AppearanceTemplates.ShowHide.ShowHorizontalLinePriceLevel = value;
					OnPropertyChanged(nameof(IsHorizontalLinePriceLevelVisible));
				}
			}
		}

		/// <summary>
		/// This property sets correspondent template's property.
		/// </summary>
		public bool IsAutoSizeYAxis
		{
			get { return Template.AppearanceTemplates.Miscellaneous.IsAutoSizeYAxis; }
			set
			{
				if (Template.AppearanceTemplates.Miscellaneous.IsAutoSizeYAxis != value)
				{
					Template.AppearanceTemplates.Miscellaneous.IsAutoSizeYAxis = value;
					OnPropertyChanged(nameof(IsAutoSizeYAxis));
				}
			}
		}

		/// <summary>
		/// this property sets correspondent template's property 
		/// </summary>
		public bool IsScaleOneToOne
		{
			get { return Template.AppearanceTemplates.Miscellaneous.IsScaleOneToOne; }
			set
			{
				if (Template.AppearanceTemplates.Miscellaneous.IsScaleOneToOne != value)
				{
					Template.AppearanceTemplates.Miscellaneous.IsScaleOneToOne = value;
					OnPropertyChanged(nameof(IsScaleOneToOne));
				}
			}
		}

		/// <summary>
		/// Used for storing min max visible value even if auto resize is on (so as scaling fix works in trade table)
		/// </summary>
		public MinMax FrozenMinMaxValue { get; set; }

		/// <summary>
		/// Cursor date
		/// </summary>
		public DateTime? CursorDate
		{
			get { return _cursorDate; }
			set
			{
				Set(ref _cursorDate, value);
				
				CursorDateValue = value.HasValue
					? SelectedInterval.Period.IsTimeLessPeriod()
						? DataFormatter.FormatDateWithoutTime(value.Value)
						: DataFormatter.FormatDate(value.Value)
					: string.Empty;

			}
		}

		/// <summary>
		/// Empty if cursor not in chart
		/// </summary>
		public string CursorDateValue
		{
			get { return _cursorDateValue; }
			private set { Set(ref _cursorDateValue, value); }
		}

		/// <summary>
		/// Cursor value
		/// </summary>
        public decimal? CursorValue
		{
			get { return _cursorValue; }
			set
			{
				Set(ref _cursorValue, value);
				CursorValueValue = (value.HasValue && Market != null) ? DataFormatter.FormatPrice(value.Value, Market) : string.Empty;
			}
		}

		/// <summary>
		/// Empty if cursor not in chart
		/// </summary>
		public string CursorValueValue
		{
			get { return _cursorValueValue; }
			private set { Set(ref _cursorValueValue, value); }
		}

		public IEnumerable<IntervalInfo> Intervals
		{
			get { return _intervals; }
			private set { Set(ref _intervals, value); }
		}

		public bool IsDomainPeriodEnabled
		{
			get { return ChartTypeService.BarType == BarType.PriceBar; }
		}

		/// <summary>
		/// Blocked silently when CanChangeInterval denies it. The previous value is captured before
		/// Set so OnSelectedIntervalChanged can compare tick and non-tick families; the field
		/// already holds the new interval when the callback runs.
		/// </summary>
		public IntervalInfo SelectedInterval
		{
			get { return _selectedInterval; }
			protected set
			{
				if (!CanChangeInterval())
				{
					return;
				}
				var previous = _selectedInterval;
				if (Set(ref _selectedInterval, value))
				{
					OnSelectedIntervalChanged(previous, value);
					OnPropertyChanged(nameof(SelectedInterval), nameof(Title), "Period");
				}
			}
		}

		/// <summary>
		/// Bind to the corresponding property in template.
		/// Auto scrollable property
		/// </summary>
		public bool IsAutoScroll
		{
			get { return Template.AppearanceTemplates.Miscellaneous.IsAutoScroll; }
			set
			{
				if (Template.AppearanceTemplates.Miscellaneous.IsAutoScroll != value)
				{
					Template.AppearanceTemplates.Miscellaneous.IsAutoScroll = value;
					OnPropertyChanged(nameof(IsAutoScroll));
				}
			}
		}

		/// <summary>
		/// Period high low is calculated for
		/// </summary>
		public PeriodType HighLowPeriod
		{
			get { return _highLowPeriod; }
			set
			{
				if (Set(ref _highLowPeriod, value, OnHighLowPeriodChanged))
				{
					OnPropertyChanged(nameof(HighLowPeriod));
				}
				((Dictionary<PeriodType, PeriodType>)Template.AppearanceTemplates.HighLowZones.Zones)[SelectedInterval.Period] = value;
			}
		}

		public IEnumerable<ChartTypeInfo> ChartTypes
		{
			get { return _chartTypes; }
			private set { Set(ref _chartTypes, value); }
		}

		/// <summary>
		/// Derived charts may narrow this list; by default every ChartType value is offered.
		/// </summary>
		protected virtual IEnumerable<ChartType> SupportedChartTypes
		{
			get
			{
				return EnumHelper.GetValues<ChartType>();
			}
		}

		/// <summary>
		/// Guarded by CanSelectedChartTypeChanged; a real change calls OnSelectedChartTypeChanged,
		/// which pushes the type into ChartTypeService and reconverts the bars.
		/// </summary>
		public ChartTypeInfo SelectedChartType
		{
			get { return _selectedChartType; }
			private set
			{
				if (CanSelectedChartTypeChanged())
				{
					if (Set(ref _selectedChartType, value, OnSelectedChartTypeChanged))
					{
						OnPropertyChanged(nameof(SelectedBarInfo), nameof(IsDomainPeriodEnabled));
					}
				}
			}
		}

		/// <summary>
		/// Built as market name, then the interval's full name when one is selected, then the
		/// localized price type, separated by spaces. Without a market it falls back to the name
		/// saved in State, or to a localized unknown-market text when there is no state.
		/// </summary>
		public virtual string Title
		{
			get
			{
				return ((Market != null)
					? Market.Name
					: State == null ? GetString(UnknownMarketKey) : State.MarketName) +
					((SelectedInterval != null) ? " " + SelectedInterval.FullName : string.Empty) + " " +
					GetString(SelectedPriceType);
			}
		}

		/// <summary>
		/// Internal flag to disable paint when chart  resets for avoiding ghosting
		/// </summary>
		public bool IsChartVisible
		{
			get { return _isChartVisible; }
			private set
			{
				Set(ref _isChartVisible, value);
				DrawRequestor.IsDrawingEnabled = value;
			}
		}

		/// <summary>
		/// The no-data message shows only once loading finished (not busy) and the converted bars
		/// are empty.
		/// </summary>
		public bool ShowNoData { get { return !IsBusy && IsEmpty; } }
		public bool IsEmpty { get { return _bars.IsEmpty(); } }

		/// <summary>
		/// Starts true via the _isBusy initializer, so a new chart is busy until the first bars
		/// arrive through OnBarsChanged.
		/// </summary>
		public bool IsBusy
		{
			get { return _isBusy; }
			private set
			{
				if (Set(ref _isBusy, value, OnIsBusyChanged))
				{
					OnPropertyChanged(nameof(IsEmpty));
				}
			}
		}

		/// <summary>
		/// Local time
		/// </summary>
		public DateTime CurrentTime
		{
			get { return _currentTime; }
			private set
			{
				Set(ref _currentTime, value);
				CurrentTimeValue = DataFormatter.FormatDate(value);
			}
		}

		/// <summary>
		/// Formatted local time
		/// </summary>
		public string CurrentTimeValue
		{
			get { return _currentTimeValue; }
			private set { Set(ref _currentTimeValue, value); }
		}

		/// <summary>
		/// Keeps the outgoing tick as _prevTick before storing the new one, then pushes the new
		/// price for the selected price type into the balloon of the Current rate type, if such a
		/// balloon exists.
		/// </summary>
		public ITick Tick
		{
			get { return _tick; }
			protected set
			{
				_prevTick = _tick ?? value;
				Set(ref _tick, value);
				var currentRateBalloon = Objects.Find<RateBalloon>(e => e.RateType == RateType.Current);
				if (currentRateBalloon != null && _tick != null)
				{
					currentRateBalloon.Rate = _tick.GetPrice(SelectedPriceType);
				}
			}
		}

		/// <summary>
		/// All running algorithm adapters: indicators first, then trading systems, as a fresh array
		/// on each call.
		/// </summary>
		public IAlgorithmAdapter[] Adapters
		{
			get
			{
				return IndicatorRunner.GetAllIndicators().Cast<IAlgorithmAdapter>()
						.Concat(TradingSystemRunner.GetAllIndicators())
						.ToArray();
			}
		}

		/// <summary>
		/// IList instead IEnumerable <IDataBar> to have faster access.
		/// </summary>
		public IDataBar[] Bars
		{
			get
			{
				return _bars;
			}
			protected set
			{
				try
				{
					_realBars = value;
					_bars = ChartTypeService.BarConverter.Convert(_realBars);
					OnBarsChanged();

					OnPropertyChanged(nameof(Bars), nameof(IsEmpty), nameof(MaxScrollIndex), nameof(ShowNoData));
				}
				catch (Exception e)
				{
					Logger.Warning(e.ToString(), Category.Warn, Priority.None);
				}
			}
		}

		public int BarIndex
		{
			get { return _barIndex; }
			set { Set(ref _barIndex, value); }
		}

		/// <summary>
		/// Layers in template
		/// </summary>
		public ILayersCollection Layers { get; }

		public IEnumerable<LayerVisibilityInfo> ToolBarLayers
		{
			get
			{
				return Layers;
			}
		}

		/// <summary>
		/// Objects in utility collection.
		/// </summary>
		public IChartObjectCollection Objects { get; }

		public IFrameCollection Frames { get; }

		/// <summary>
		/// Guarded by the same CanChangeInterval check as the interval, so a derived chart can lock
		/// both together; a real change rescales the Y axis and refreshes the title.
		/// </summary>
		public PriceType SelectedPriceType
		{
			get { return _selectedPriceType; }
			protected set
			{
				if (!CanChangeInterval())
				{
					return;
				}

				if (Set(ref _selectedPriceType, value, OnSelectedPriceTypeChanged))
				{
					OnPropertyChanged(nameof(SelectedPriceTypeName), nameof(Title));
				}
			}
		}

		public string SelectedPriceTypeName { get { return GetString(_selectedPriceType); } }

		/// <summary>
		/// Price type used when the restored state carries none.
		/// </summary>
		protected virtual PriceType DefaultPriceType { get { return PriceType.Ask; } }

		public IChartTypeService ChartTypeService { get; private set; }

		public bool IsHighLowZoneVisible
		{
			get { return Template?.AppearanceTemplates?.ShowHide?.ShowHighLowZone ?? false; }
			set
			{
				if (Template.AppearanceTemplates.ShowHide.ShowHighLowZone != value)
				{
					Template.AppearanceTemplates.ShowHide.ShowHighLowZone = value;
					OnPropertyChanged(nameof(IsHighLowZoneVisible));
				}
			}
		}

		#endregion

		#region Commands

		public IDelegateCommand<IChartObject> RestoreDefaultCommand { get; }

		public IDelegateCommand<Guid> ResetZoomYForCurrentFrameCommand { get; }

		public IDelegateCommand<Guid> ShowScaleSettingsDialogCommand { get; }

		public IDelegateCommand CloneChartCommand { get; private set; }

		public IDelegateCommand<IFrame> MoveFrameUpCommand { get; }

		public IDelegateCommand<IFrame> MoveFrameDownCommand { get; }

		public IDelegateCommand ToggleIsAutoSizeYAxisCommand { get; private set; }

		public IDelegateCommand ToggleNextBarTimerVisibilityCommand { get; private set; }

		public IDelegateCommand ToggleGridLinesCommand { get; private set; }

		public IDelegateCommand<ChartTypeInfo> ChangeChartTypeCommand { get; private set; }

		public IDelegateCommand RefreshChartCommand { get; private set; }

		public IDelegateCommand<IntervalInfo> ChangeIntervalCommand { get; private set; }

		public IDelegateCommand<string> ChangeHandlerCommand { get; }


		public IDelegateCommand ZoomXInCommand { get; private set; }

		public IDelegateCommand ZoomXOutCommand { get; private set; }

		public IDelegateCommand ZoomYInCommand { get; private set; }

		public IDelegateCommand ZoomYOutCommand { get; private set; }

		public IDelegateCommand ResetZoomXCommand { get; }

		public IDelegateCommand ResetZoomYCommand { get; }

		public IDelegateCommand ResetZoomAllCommand { get; private set; }

		public IDelegateCommand UndoZoomCommand { get; private set; }


		public IDelegateCommand<IChartObject> PropertiesCommand { get; }

		public IDelegateCommand DeleteCommand { get; protected set; }

		public IDelegateCommand DeleteAllDrawingsCommand { get; }

		public IDelegateCommand<Type> DeleteSelectedDrawingTypeCommand { get; }

		public IDelegateCommand<LayerVisibilityInfo> ChangeVisibilityCommand { get; private set; }

		public IDelegateCommand ChartPropertiesCommand { get; }

		public IDelegateCommand ToggleHighLowZoneCommand { get; }

		#endregion

		#region Events

		public event EventHandler<MenuRequestedEventArgs> MenuRequested;
		
		#endregion

		/// <summary>
		/// Order matters here: FillLists must run before _intervals.First(), and InitChartTypes
		/// before the chart type defaults are read. The selections are written to backing fields
		/// rather than properties because their setters call back into Template and the display
		/// settings service, which do not exist until the templates model is built below and
		/// Initialize runs.
		/// </summary>
		protected InstrumentChartViewModelBase(
				IDataFormatter dataFormatter,
				IEventAggregator eventAggregator,
				ILocalizationRegistry localizationRegistry,
				ITraderInteractionService interactionService,
				IListItemFactory listItemFactory,
				ILogger logger,
				ICommonPropertyRegistry commonProperty,
				ITradingSystemRunner tradingSystemRunner,
				IIndicatorRunner indicatorRunner,
				IDockingService dockingService,
				IChartTemplateService chartTemplateService,
				PrintingViewModel printingViewModel,
				ITradingInfoUtilityService tradingInfoUtilityService,
				ITradingUtilityService tradingUtilityService,
				ISession session)
				: base(localizationRegistry, eventAggregator)
		{
			ListItemFactory = listItemFactory;
			_inspectionDataChangedEvent = eventAggregator.GetEvent<InspectionDataChangedEvent>();
			_tradingInfoUtilityService = tradingInfoUtilityService;
			_tradingUtilityService = tradingUtilityService;
			
			DataFormatter = dataFormatter;
			InteractionService = interactionService;
			Logger = logger;
			_dataInspectionProperties = commonProperty.GetProperies<IDataInspectionProperties>();
			_dockingService = dockingService;

			TradingSystemRunner = tradingSystemRunner;
			IndicatorRunner = indicatorRunner;
			// Both runners share the same trading info and trading helpers; OnMarketChanged later
			// initializes those helpers with the selected market.
			IndicatorRunner.Initialize(_tradingInfoUtilityService, _tradingUtilityService);
			TradingSystemRunner.Initialize(_tradingInfoUtilityService, _tradingUtilityService);
			
			PrintingModel = printingViewModel;

			ChangeIntervalCommand = new DelegateCommandEx<IntervalInfo>(OnChangeIntervalExecuted);
			ToggleGridLinesCommand = new DelegateCommandEx(() => IsGridLinesVisible = !IsGridLinesVisible);
			ToggleIsAutoSizeYAxisCommand = new DelegateCommandEx(() => IsAutoSizeYAxis = !IsAutoSizeYAxis);
			ToggleNextBarTimerVisibilityCommand = new DelegateCommandEx(OnToggleNextBarTimerVisibilityCommand);
			RefreshChartCommand = new DelegateCommandEx(BeginDataRequest);
			ChangeChartTypeCommand = new DelegateCommandEx<ChartTypeInfo>(OnChangeChartTypeCommand);
			// The command's CanExecute rejects a null object; the returned dialog result is
			// discarded here.
			PropertiesCommand = new DelegateCommandEx<IChartObject>(chartObject => ShowProperties(chartObject), p => p != null);

			DeleteCommand = new DelegateCommandEx(DeleteSelectedObjects, CanDeleteExecute);
			DeleteAllDrawingsCommand = new DelegateCommandEx(OnDeleteAllDrawingsCommand, CanDeleteExecute);
			// The type argument is ignored for CanExecute: it is enabled whenever any selectable
			// object exists, the same test as the other delete commands.
			DeleteSelectedDrawingTypeCommand = new DelegateCommandEx<Type>(OnDeleteSelectedDrawingTypeCommand, p => CanDeleteExecute());

			ZoomXInCommand = new DelegateCommandEx(OnZoomXIn);
			ZoomXOutCommand = new DelegateCommandEx(OnZoomXOut);
			ZoomYInCommand = new DelegateCommandEx(OnZoomYIn);
			ZoomYOutCommand = new DelegateCommandEx(OnZoomYOut);
			// Reset X restores the chart's default zoom; reset Y also zeroes the vertical centre
			// offset before restoring the default Y zoom.
			ResetZoomXCommand = new DelegateCommandEx(() => _displaySettingsService.SetZoomX(SolnoTix.Charts.Chart.DefaultZoomX));
			ResetZoomYCommand = new DelegateCommandEx(() =>
			{
				_displaySettingsService.SetCenterOffsetY(0);
				_displaySettingsService.SetZoomY(SolnoTix.Charts.Chart.DefaultZoomY);
			});
			ResetZoomAllCommand = new DelegateCommandEx(() =>
			{
				ResetZoomXCommand.Execute();
				ResetZoomYCommand.Execute();
			});
			UndoZoomCommand = new DelegateCommandEx(OnUndoZoom);
			ChangeHandlerCommand = new DelegateCommandEx<string>(OnChangeDrawingHandlerExecuted, CanChangeDrawingHandlerExecuted);

			ChangeVisibilityCommand = new DelegateCommandEx<LayerVisibilityInfo>(OnChangeVisibilityExecuted);

			MoveFrameUpCommand = new DelegateCommandEx<IFrame>(OnMoveFrameUpCommand, CanMoveFrameUpCommand);
			MoveFrameDownCommand = new DelegateCommandEx<IFrame>(OnMoveFrameDownCommand, CanMoveFrameDownCommand);

			ChartPropertiesCommand = new DelegateCommandEx(OnChartPropertiesExecuted, () => _templatesModel.EffectiveTemplate != null);

			CloneChartCommand = new DelegateCommandEx(OnCloneChartCommand);
			ResetZoomYForCurrentFrameCommand = new DelegateCommandEx<Guid>(OnResetZoomYForCurrentFrame);
			ShowScaleSettingsDialogCommand = new DelegateCommandEx<Guid>(OnShowScaleSettingsDialog);
			// RestoreDefault is enabled only for objects that carry custom properties; a null
			// parameter would be dereferenced here.
			RestoreDefaultCommand = new DelegateCommandEx<IChartObject>(OnRestoreDefaultCommand, p => p.HasCustomProperties);
			ToggleHighLowZoneCommand = new DelegateCommandEx(() => IsHighLowZoneVisible = !IsHighLowZoneVisible);


			Objects = new ChartObjectCollection();
			// Any change to the object collection re-evaluates the delete commands' CanExecute.
			Objects.CollectionChanged += OnObjectsCollectionChanged;

			Frames = new FrameCollection();

			Layers = new LayersCollection(LocalizationRegistry);
			AddChild(Layers);

			// These two subscriptions are on the application-wide aggregator and are delivered on
			// the UI thread; OnClose unsubscribes them.
			EventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged, ThreadOption.UIThread);
			EventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged, ThreadOption.UIThread);


			// Initial values go through the setters so the formatted text properties are filled
			// from the start.
			CurrentTime = DateTime.Now;
			CursorValue = null;
			CursorDate = null;

			FillLists();
			InitChartTypes();

			// The tick default is the Lines type; the non-tick default is the first supported
			// type, and the chart starts on the first interval with the tick default.
			_selectedTickChartType = _tickChartTypes.FirstOrDefault(e => e.Type == ChartType.Lines);
			_selectedNotTickTickChartType = _allChartTypes.FirstOrDefault();
			_selectedInterval = _intervals.First();
			_selectedChartType = _selectedTickChartType;

			_templatesModel = new TemplatesViewModel(dockingService, interactionService, chartTemplateService, eventAggregator, localizationRegistry);
			// SetDomainPeriod needs the effective template, so it can only run after the templates
			// model is initialized.
			_templatesModel.Initialize(this);
			SetDomainPeriod();
			_templatesModel.PropertyChanged += OnTemplatesModelPropertyChanged;

			AddModel(_templatesModel);
		}

		/// <summary>
		/// Implemented by the concrete chart to fetch bars; also bound to the refresh command.
		/// </summary>
		protected abstract void BeginDataRequest();

		public override string ToString()
		{
			return Title;
		}

		#region Methods

		/// <summary>
		/// The first trading system with auto trading switched on, or null; used to block interval
		/// and template changes while a strategy trades.
		/// </summary>
		public ITradingSystemAdapter GetRunningStrategy()
		{
			return TradingSystemRunner.GetAllIndicators().FirstOrDefault(e => e.AutoTradeEnabled);
		}

		public override Binding GetTitleBinding()
		{
			return CreateBinding(nameof(Title));
		}

		/// <summary>
		/// Drawing is disabled first so nothing repaints during teardown. The chart-local
		/// subscriptions are removed before the bootstrapper that owns their aggregator is
		/// disposed. If an inspection window was fed, a null provider is published so listeners
		/// stop showing this chart's data.
		/// </summary>
		public override void OnClose()
		{
			Trace("closing");
			DrawRequestor.IsDrawingEnabled = false;
			Objects.CollectionChanged -= OnObjectsCollectionChanged;
			base.OnClose();
			EventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);
			EventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChanged);
			_chartBootstrapper.EventAggregator.GetEvent<ContextMenuRequestedEvent>().Unsubscribe(OnContextMenuRequested);
			_chartBootstrapper.EventAggregator.GetEvent<CursorPositionChangedEvent>().Unsubscribe(OnCursorPositionChanged);


			_indicatorsModel.Do(e => e.AlgorithmChanged -= OnIndicatorChanged);
			_tradingSystemsModel.Do(e => e.AlgorithmChanged -= OnTradingSystemChanged);
			_templatesModel.PropertyChanged -= OnTemplatesModelPropertyChanged;

			IndicatorRunner.Dispose();
			TradingSystemRunner.Dispose();

			Objects.Clear();
			Frames.Clear();

			PrintingModel = null;

			View = null;

			ServiceLocator = null;
			_chartBootstrapper.Dispose();
			_chartBootstrapper = null;

			if (IsInspected)
			{
				OnInspectionDataChanged(null);
				IsInspected = false;
			}

			Log("closed");
		}

		/// <summary>
		/// Copies the selected objects, deselects the originals, shifts the copies by 30 in X and Y
		/// per frame and adds them, so the copies end up selected-looking state of their own next
		/// to the originals. Nothing happens when no object is selected.
		/// </summary>
		public void CopySelectedObjects()
		{
			if (!Objects.Any(e => e.IsSelected))
			{
				return;
			}
			var selectedAndSelectables = Objects.Where(e => e.IsSelected).ToArray();

			var copy = ChartObjectHelper.Copy(selectedAndSelectables);
			selectedAndSelectables.Foreach(e => e.IsSelected = false);

			MoveObjects(copy);

			Objects.AddRange(copy);
		}


		protected void Log(string log)
		{
			Logger.Info(LogPrefix + " " + log);
		}

		protected void Trace(string trace)
		{
			Logger.Trace(LogPrefix + " " + trace);
		}

		#endregion

		#region Private properties

		/// <summary>
		/// Identifies the chart in log lines by market id, market and interval, e.g. "Chart 5: 'M /
		/// I'" for id 5, market M and interval I.
		/// </summary>
		private string LogPrefix { get { return string.Format("Chart {0}: '{1} / {2}'", MarketId, Market, SelectedInterval); } }

		#endregion

		#region Protected methods

		protected virtual bool CanSelectedChartTypeChanged() { return true; }
		protected virtual void OnHighLowPeriodChanged() { }

		/// <summary>
		/// Returns true when no strategy auto-trades; otherwise tells the user which strategy
		/// blocks the change and returns false.
		/// </summary>
		protected bool HasNoStartedStrategies()
		{
			var item = GetRunningStrategy();
			if (item == null)
			{
				return true;
			}
			InteractionService.ShowMessageBox(GetString(
					"InstrumentChartViewModel_ChangeIntervalOnRunningTS",
					item.Name),
					MessageBoxImage.Exclamation,
					MessageBoxButton.OK,
					null);
			return false;
		}

		/// <summary>
		/// Base charts supply no properties adapter; the chart properties command relies on derived
		/// charts overriding this.
		/// </summary>
		protected virtual IModelPropertyAdapter<InstrumentChartViewModelBase> CreatePropertyAdapter()
		{
			return null;
		}

		protected virtual void OnIndicatorChanged(IIndicatorAdapter adapter, EntityAction action) { }

		protected virtual void OnTradingSystemChanged(ITradingSystemAdapter adapter, EntityAction action) { }

		/// <summary>
		/// Re-runs the Bars setter with the stored raw bars so they are converted again; does
		/// nothing before the first bars arrive.
		/// </summary>
		protected void ComputeBars()
		{
			if (_realBars != null)
			{
				Bars = _realBars;
			}
		}

		protected void RequestRedraw()
		{
			DrawRequestor?.Redraw();
		}
		#endregion

		#region Overriden methods

		/// <summary>
		/// Could be implemented by descendants to disable market changing
		/// </summary>
		/// <returns></returns>
		protected virtual bool CanChangeMarketId()
		{
			return true;
		}

		/// <summary>
		/// Could be implemented by descendants to deny changing interval/price type
		/// </summary>
		/// <returns></returns>
		protected virtual bool CanChangeInterval()
		{
			return true;
		}

		/// <summary>
		/// Swaps the drawn objects: those of the old market are saved into State, the common
		/// algorithm objects are kept and the new market's stored drawings are loaded.
		/// </summary>
		protected virtual void OnMarketIdChanged(int oldValue, int newValue)
		{
			Trace(string.Format("market changed ({0}=>{1})", oldValue, newValue));
			InitializeObjects(oldValue, newValue);
			OnPropertyChanged(nameof(MarketId));
		}

		/// <summary>
		/// Points the trading helpers shared with the runners at the new market before the Y axis
		/// is rescaled.
		/// </summary>
		protected virtual void OnMarketChanged()
		{
			Trace(string.Format("market changed {0}", Market));
			_tradingInfoUtilityService.Initialize(Market);
			_tradingUtilityService.Initialize(Market);
			RescaleYAxis();
		}

		/// <summary>
		/// Translates the clicked Y pixel into a price through the frame's Y transformation so menu
		/// items can act on that value. An empty item list raises no MenuRequested event.
		/// </summary>
		private void OnContextMenuRequested(ContextMenuRequestedEventArgs e)
		{
			var context = new MenuContext
			{
				Frame = e.Frame,
				AssociatedObject = e.AssociatedObject,
				Value = e.Frame.Container.GetInstance<IYTransformationService>().GetValueByY((decimal)e.Position.Y),
				Point = e.Position
			};
			var items = _contextMenuProvider.GetItems(e.MenuType, context, this).ToArray();
			if (items.IsEmpty())
			{
				return;
			}
			MenuRequested?.Invoke(this, new MenuRequestedEventArgs(items));
		}

		protected virtual void OnObjectsCollectionChanged(object sender, EventArgs e)
		{
			DeleteAllDrawingsCommand.RaiseCanExecuteChanged();
			DeleteCommand?.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Restoring defaults uses the shared X transformation and the Y transformation of the
		/// object's own frame, then forces a redraw.
		/// </summary>
		private void OnRestoreDefaultCommand(IChartObject chartObject)
		{
			var xVisitor = ServiceLocator.Resolve<IXTransformationService>();
			var yVisitor = ServiceLocator.Resolve<IYTransformationService>(chartObject.FrameId);
			var templateProvider = ServiceLocator.Resolve<ITemplateService>();
			chartObject.Accept(new RestoreDefaultVisitor(xVisitor, yVisitor, IndicatorsModel, templateProvider));
			ServiceLocator.Resolve<IDrawRequestor>().Redraw();
		}

		/// <summary>
		/// Every service given to the dialog except the display settings is resolved for the
		/// clicked frame, so scale changes apply only to that frame.
		/// </summary>
		private void OnShowScaleSettingsDialog(Guid frame)
		{
			var viewModel = new ScaleSettingsViewModel(ServiceLocator.Resolve<ILocalizationRegistry>(),
				EventAggregator,
				ServiceLocator.Resolve<IYTransformationService>(frame),
				ServiceLocator.Resolve<IDisplaySettingsService>(),
				ServiceLocator.Resolve<IYRulerSizeService>(frame),
				ServiceLocator.Resolve<IZoomService>(frame),
				ServiceLocator.Resolve<IFrameHolder>(frame));
			viewModel.Initialize(Template);
			InteractionService.ShowDialog<ScaleSettingsView>(viewModel);
		}

		private void OnResetZoomYForCurrentFrame(Guid frame)
		{
			_displaySettingsService.ResetZoomY(frame);
		}

		private void OnToggleNextBarTimerVisibilityCommand()
		{
			Template.LabelsTemplates.CurrentRate.NextBarTimerVisiblity = !Template.LabelsTemplates.CurrentRate.NextBarTimerVisiblity;
			RequestRedraw();
		}

		private void OnZoomXIn()
		{
			_zoomService.ZoomXIn(IsScaleOneToOne);
		}

		private void OnZoomYIn()
		{
			_zoomService.ZoomYIn(IsScaleOneToOne);
		}

		private void OnZoomXOut()
		{
			_zoomService.ZoomXOut(IsScaleOneToOne);
		}

		private void OnZoomYOut()
		{
			_zoomService.ZoomYOut(IsScaleOneToOne);
		}

		private void OnUndoZoom()
		{
			_zoomService.UndoZoom();
		}

		/// <summary>
		/// The current workspace state is deep-copied through XML so the clone shares nothing with
		/// this chart. Auto trading is switched off and indicator orders are dropped in the copy
		/// before a new chart panel is opened from it.
		/// </summary>
		private void OnCloneChartCommand()
		{
			var requestedState = XmlSerialaizerHelper.CloneByXml(GetCurrentState(GetStateAction.SaveWorkspace));
			requestedState.TradingSystems.Foreach(e => e.AutoTradeEnabled = false);
			requestedState.IndicatorOrders = new IndicatorOrderState[0];

			requestedState.Origin = Origin.CloneChart;
			_dockingService.OpenView(new PanelInfo(CommonViews.Chart, requestedState));
		}

		/// <summary>
		/// Only a dialog result of true applies the change: the template is marked modified,
		/// template-driven settings are refreshed, chart areas are invalidated on the chart-local
		/// aggregator and a redraw is requested; false or null leaves everything as is.
		/// </summary>
		private void OnChartPropertiesExecuted()
		{
			var adapter = CreatePropertyAdapter();
			adapter.Title = GetString(ChartPropertiesKey);
			if (InteractionService.ShowPropertiesDialog(adapter, this) ?? false)
			{
				_templatesModel.SetIsModified();
				OnTemplateChanges();
				ServiceLocator.Resolve<IEventAggregator>().GetEvent<InvalidateChartAreasEvent>().Publish(null);
				RequestRedraw();
			}
		}

		/// <summary>
		/// Only a new effective template matters; other property changes of the templates model are
		/// ignored.
		/// </summary>
		private void OnTemplatesModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(TemplatesViewModel.EffectiveTemplate))
			{
				OnTemplateChanges();
				OnPropertyChanged(nameof(Template));
			}
		}

		/// <summary>
		/// Re-applies everything read from the template: handler, visible layers, bar conversion
		/// for non-price bar types, high-low period and the toggle properties. EventHandler is set
		/// through its setter, which writes the same crosshair flag back into the template.
		/// </summary>
		private void OnTemplateChanges()
		{
			EventHandler = Template.AppearanceTemplates.ShowHide.ShowCrossHair ? EventHandlerType.Crosshair : EventHandlerType.Default;
			Layers.SetVisibleLayers(Template.VisibleLayers);
			ChangeHandlerCommand.RaiseCanExecuteChanged();
			if (BarType != BarType.PriceBar)
			{
				ComputeBars();
			}
			SetDomainPeriod();
			OnPropertyChanged(nameof(IsHorizontalLinePriceLevelVisible),
				nameof(IsGridLinesVisible),
				nameof(IsAutoSizeYAxis),
				nameof(IsAutoScroll),
				nameof(MaxScrollIndex),
				nameof(IsHighLowZoneVisible));
			RescaleYAxis();
		}

		private void OnSelectedPriceTypeChanged()
		{
			RescaleYAxis();
		}

		private void OnTradingSystemChanged(object sender, AlgorithmEventArgs e)
		{
			OnTradingSystemChanged((ITradingSystemAdapter)e.Adapter, e.Action);
		}

		private void OnIndicatorChanged(object sender, AlgorithmEventArgs e)
		{
			OnIndicatorChanged((IIndicatorAdapter)e.Adapter, e.Action);
		}

		/// <summary>
		/// The chart type service is only touched, and the bars only reconverted, when the type
		/// really differs from the service's current one.
		/// </summary>
		private void OnSelectedChartTypeChanged()
		{
			Trace(string.Format("type changed ({0})", SelectedChartType?.Type));
			if (SelectedChartType != null && ChartTypeService.ChartType != SelectedChartType.Type)
			{
				ChartTypeService.ChartType = SelectedChartType.Type;
				ComputeBars();
			}

			RescaleYAxis();
		}

		/// <summary>
		/// Remembers the chart type of the family being left: leaving a tick interval stores it as
		/// the tick choice, entering one stores it as the non-tick choice. E.g. tick with Lines to
		/// a minute interval stores Lines, offers all chart types and selects the remembered
		/// non-tick type. Between two non-tick intervals the chart type is kept.
		/// </summary>
		protected virtual void OnSelectedIntervalChanged(IntervalInfo previous, IntervalInfo current)
		{
			Trace(string.Format("interval changed ({0}=>{1})", previous, current));
			if (previous != null && current != null)
			{
				if (previous.Period == PeriodType.Tick && current.Period != PeriodType.Tick)
				{
					_selectedTickChartType = SelectedChartType;
				}
				else
					if (previous.Period != PeriodType.Tick && current.Period == PeriodType.Tick)
				{
					_selectedNotTickTickChartType = SelectedChartType;
				}
			}

			SetDomainPeriod();
			ChartTypes = (_selectedInterval.Period == PeriodType.Tick) ? _tickChartTypes : _allChartTypes;

			if (current != null && current.Period == PeriodType.Tick)
			{
				SelectedChartType = _selectedTickChartType;
			}
			else if (previous != null && previous.Period == PeriodType.Tick)
			{
				SelectedChartType = _selectedNotTickTickChartType;
			}
			RescaleYAxis();
		}

		/// <summary>
		/// Resets the display min/max only when Y auto-sizing is off; with auto-sizing on the range
		/// is left alone.
		/// </summary>
		private void RescaleYAxis()
		{
			if (!IsAutoSizeYAxis)
			{
				_displaySettingsService.ResetMinMax();
			}
		}
		#endregion

		#region Private methods

		private bool CanMoveFrameUpCommand(IFrame frame)
		{
			return Frames.CanMove(frame, MoveDirection.Up);
		}

		private bool CanMoveFrameDownCommand(IFrame frame)
		{
			return Frames.CanMove(frame, MoveDirection.Down);
		}

		private void OnMoveFrameDownCommand(IFrame frame)
		{
			Frames.Move(frame, MoveDirection.Down);
		}

		private void OnMoveFrameUpCommand(IFrame frame)
		{
			Frames.Move(frame, MoveDirection.Up);
		}

		/// <summary>
		/// Virtual so derived charts can react to or veto a chart type change requested by the
		/// user.
		/// </summary>
		protected virtual void OnChangeChartTypeCommand(ChartTypeInfo chartType)
		{
			SelectedChartType = chartType;
		}

		private void OnChangeVisibilityExecuted(LayerVisibilityInfo layerInfo)
		{
			layerInfo.IsVisible = !layerInfo.IsVisible;
		}

		/// <summary>
		/// A null type means "every type among the selected objects". After confirmation all
		/// objects of those types are removed, selected or not.
		/// </summary>
		private void OnDeleteSelectedDrawingTypeCommand(Type drawingType)
		{
			var typesToDelete = drawingType != null
				? new Type[] { drawingType }
				: Objects.FindAll<IChartObject>(p => p.IsSelected).Select(item => item.GetType()).Distinct().ToArray();
			var isConfirmed = InteractionService.ShowConfirmationBoxForText(GetDeleteAllConfirmationMessage(typesToDelete));
			if (isConfirmed)
			{
				Objects.Remove(p => typesToDelete.Contains(p.GetType()));
			}
		}

		/// <summary>
		/// Non-selectable objects are never deleted; with nothing else on the chart the
		/// confirmation is not shown.
		/// </summary>
		private void OnDeleteAllDrawingsCommand()

		{
			var toDelete = Objects.Where(e => !(e is NonSelectableObject)).ToArray();
			if (toDelete.IsEmpty())
			{
				return;
			}
			if (InteractionService.ShowConfirmationBoxForKey(DeleteAllDrawingsConfirmationKey))
			{
				Objects.RemoveRange(toDelete);
			}
		}

		/// <summary>
		/// Handler names ending in "Drawing" are mapped to a layer by dropping that suffix and
		/// adding "s", parsed case-insensitively; e.g. "ArrowDrawing" becomes "Arrows". Such a
		/// handler is enabled only if a visible layer of that type exists. Other names, or ones
		/// that parse to no layer, are always enabled.
		/// </summary>
		private bool CanChangeDrawingHandlerExecuted(string handlerName)
		{
			ChartLayerType layerType;

			if (string.IsNullOrWhiteSpace(handlerName) || !handlerName.EndsWith("Drawing"))
			{
				return true;
			}
			return !Enum.TryParse(handlerName.Substring(0, handlerName.Length - "Drawing".Length) + "s",
					true,
					out layerType) || Layers.Any(e => e.IsVisible && e.Layer == layerType);
		}

		/// <summary>
		/// Choosing Crosshair while the crosshair is already active toggles back to Default; any
		/// other name selects that handler. Enum.Parse throws for a name that is not an
		/// EventHandlerType.
		/// </summary>
		private void OnChangeDrawingHandlerExecuted(string value)
		{
			var type = (EventHandlerType)Enum.Parse(typeof(EventHandlerType), value);
			EventHandler = (type == EventHandlerType.Crosshair) && (EventHandler == EventHandlerType.Crosshair) ? EventHandlerType.Default : type;
		}

		/// <summary>
		/// Redraws each tick of local time only while the next-bar timer is shown; the bar text is
		/// refreshed as it may depend on time.
		/// </summary>
		private void OnLocalTimeChanged(DateTime time)
		{
			CurrentTime = time;
			if (Template?.LabelsTemplates.CurrentRate.NextBarTimerVisiblity ?? false)
			{
				RequestRedraw();
			}
			OnPropertyChanged(nameof(SelectedBarInfo));
		}

		protected virtual void OnChangeIntervalExecuted(IntervalInfo interval)
		{
			SelectedInterval = interval;
		}

		/// <summary>
		/// A null conversion result marks the chart busy and hides it, then is replaced by
		/// EmptyBars so later code never sees null. The selected bar is found again by date in the
		/// new bars. With auto scroll the index goes to 0; otherwise it is clamped, e.g. 120 with
		/// 100 bars becomes 99, and with no bars it becomes -1.
		/// </summary>
		protected virtual void OnBarsChanged()
		{
			IsBusy = _bars == null;
			IsChartVisible = !IsBusy;
			if (_bars == null)
			{
				_bars = EmptyBars;
				Trace(string.Format("bars cleared (busy={0}, visible={1})", IsBusy, IsChartVisible));
			}
			if (SelectedBar != null)
			{
				SelectedBar = _bars.FirstOrDefault(e => e.Date == SelectedBar.Date);
			}
			BarIndex = IsAutoScroll ? 0 : Math.Min(BarIndex, Bars.Length - 1);
			UpdateDataInspection();
		}

		/// <summary>
		/// Re-assigning the same values re-runs their formatters under the new culture. The
		/// interval list is rebuilt with new names, and the interval with the same period is picked
		/// by writing the field directly, which skips the change callbacks since the period did not
		/// change.
		/// </summary>
		protected virtual void OnLocalizationChanged(EventArgs args)
		{
			CurrentTime = CurrentTime;
			CursorDate = CursorDate;
			CursorValue = CursorValue;
			FillLists();
			_selectedInterval = Intervals.FirstOrDefault(e => e.Period == _selectedInterval.Period);
			OnPropertyChanged(nameof(SelectedInterval), nameof(Title), "Period");
		}

		protected virtual void OnIsBusyChanged()
		{
		}

		/// <summary>
		/// Drawing stays off while the state is applied and is restored to IsChartVisible at the
		/// end. The template is restored first because later steps read it. Frames, display
		/// settings, algorithms and objects are restored only for a non-initial state. A Span of 0
		/// keeps the current interval. Runners are restored before adapters are attached, so
		/// objects whose algorithm is missing get removed. DrawRequestor and the display settings
		/// service must exist, so Initialize has to run first.
		/// </summary>
		protected override void OnStateChanged()
		{
			DrawRequestor.IsDrawingEnabled = false;
			base.OnStateChanged();


			_templatesModel.RestoreState(State.TemplateName, State.CustomTemplate, IxneDor.ServiceLocator.TryGetInstance<ISession>()?.ServerSettings?.IsForexJp ?? false);
			if (!State.IsInitial)
			{
				Frames.Set(State.Frames.ToFrames());
				FrozenMinMaxValue = new MinMax(State.FrozenMinVisibleValue, State.FrozenMaxVisibleValue);
				_displaySettingsService.RestoreState(State);
				_displaySettingsService.SetAutoSizeYAxis(IsAutoSizeYAxis, FrozenMinMaxValue);
			}

			SelectedPriceType = State.PriceType ?? DefaultPriceType;

			if (State.Span != 0)
			{
				var intervalType = State.Interval.ToPeriod(State.Span);
				SelectedInterval = Intervals.FirstOrDefault(interval => interval.Period == intervalType);
			}

			// The chart type list follows the saved interval kind; a saved chart type missing from
			// that list falls back to its first entry.
			ChartTypes = (State.Interval == IntervalType.Tick) ? _tickChartTypes : _allChartTypes;
			SelectedChartType = ChartTypes.FirstOrDefault(p => p.Type == State.ChartType) ?? ChartTypes.First();

			if (!State.IsInitial)
			{
				HighLowPeriod = State.DomainPeriod;

				IndicatorRunner.RestoreState(State.Indicators);
				TradingSystemRunner.RestoreState(State.TradingSystems);
				InitializeObjects(CommonObjectStateKey, State.InstrumentId);
				AttachObjectsAndAdapters();


				RemoveEmptyFrames();
			}
			// Guarantees one rate balloon for every RateType, adding missing ones on the Bars
			// frame.
			EnumHelper.GetValues<RateType>().ForEach(CheckRateBaloon);

			OnPropertyChanged(nameof(Title), nameof(MarketId));
			DrawRequestor.IsDrawingEnabled = IsChartVisible;
		}

		/// <summary>
		/// SaveObjects runs first so State.Objects holds the current market's drawings and the
		/// common objects before it is copied into the result; the display settings service then
		/// adds its own part of the state.
		/// </summary>
		public override ChartState GetCurrentState(GetStateAction action)
		{
			SaveObjects(MarketId);

			var result = new ChartState
			{
				ChartType = SelectedChartType.Type,
				Interval = SelectedInterval.Interval,
				Span = SelectedInterval.Span,
				DomainPeriod = HighLowPeriod,
				Objects = State.Objects,
				InstrumentId = MarketId,
				MarketName = (Market != null) ? Market.Name : State == null ? string.Empty : State.MarketName,
				Indicators = IndicatorRunner.GetState(),
				TradingSystems = TradingSystemRunner.GetState(),
				Frames = Frames.GetState(),
				PriceType = SelectedPriceType,
				TemplateName = _templatesModel.TemplateKey,
				CustomTemplate = _templatesModel.CustomTemplate
			};
			_displaySettingsService.FillState(result);
			return result;
		}

		#endregion

		#region IInstrumentChartViewModel members

		ITradingSystemsViewModel IInstrumentChartViewModel.TradingSystemsModel { get { return TradingSystemsModel; } }

		IIndicatorsViewModel IInstrumentChartViewModel.IndicatorsModel { get { return IndicatorsModel; } }
		IDataFormatter IInstrumentChartViewModel.DataFormatter { get { return DataFormatter; } }

		public IChartTemplate Template
		{
			get { return _templatesModel.EffectiveTemplate; }
		}

		IChartObjectCollection IInstrumentChartViewModel.Objects { get { return Objects; } }
		Guid IInstrumentChartViewModel.Id { get { return Id; } }
		IList<IDataBar> IInstrumentChartViewModel.Bars { get { return Bars; } }
		PeriodType IInstrumentChartViewModel.Period { get { return SelectedInterval.Period; } }

		/// <summary>
		/// Must be called after construction and before state restore or most commands, since it
		/// supplies the draw requestor, display, zoom, bar and event handler services. The chart
		/// type service receives the chart type chosen in the constructor. The two subscriptions
		/// are on the chart-local aggregator, not the application one, and are removed in OnClose.
		/// </summary>
		public virtual void Initialize(IChartBootstrapper bootstrapper, IServiceLocator serviceLocator)
		{
			_chartBootstrapper = bootstrapper;
			ServiceLocator = serviceLocator;

			_displaySettingsService = bootstrapper.DisplaySettingsService;
			BarService = bootstrapper.BarService;
			_eventHandlerService = bootstrapper.EventHandlerService;
			_zoomService = bootstrapper.ZoomService;
			DrawRequestor = bootstrapper.DrawingRequestor;
			ChartTypeService = bootstrapper.ChartTypeService;
			ChartTypeService.ChartType = SelectedChartType.Type;
			Objects.TemplateService = bootstrapper.TemplateService;
			bootstrapper.TradeTextBuilder.Properties = _dataInspectionProperties;
			_contextMenuProvider = bootstrapper.ContextMenuProvider;
			bootstrapper.EventAggregator.GetEvent<ContextMenuRequestedEvent>().Subscribe(OnContextMenuRequested);
			bootstrapper.EventAggregator.GetEvent<CursorPositionChangedEvent>().Subscribe(OnCursorPositionChanged);
		}

		/// <summary>
		/// Shows properties dialog for object
		/// </summary>
		/// <param name="chartObject"></param>
		/// <returns>True if object parameters were modified by user</returns>
		public virtual bool? ShowProperties(IChartObject chartObject)
		{
			return null;
		}

		/// <summary>
		/// Binds chart objects to their algorithm adapters and removes those without an adapter.
		/// </summary>
		public void AttachObjectsAndAdapters()
		{
			AttachObjects<IndicatorObject, IIndicatorAdapter>(IndicatorRunner);
			AttachObjects<IndicatorBalloonObject, IIndicatorAdapter>(IndicatorRunner);
			AttachObjects<TradingSystemObject, ITradingSystemAdapter>(TradingSystemRunner);
			AttachObjects<TradingSystemBalloonObject, ITradingSystemAdapter>(TradingSystemRunner);
		}

		/// <summary>
		/// Does nothing without a selection; otherwise removes all selected objects once the user
		/// confirms.
		/// </summary>
		public void DeleteSelectedObjects()
		{
			if (Objects.All(e => !e.IsSelected))
			{
				return;
			}
			if (InteractionService.ShowConfirmationBoxForKey(DeleteConfirmationKey))
			{
				Objects.Remove(p => p.IsSelected);
			}
		}

		/// <summary>
		/// Builds the question text followed by one bulleted line per type name and a final "?". A
		/// type without an entry in ChartObjectKeys makes the lookup throw KeyNotFoundException.
		/// </summary>
		private string GetDeleteAllConfirmationMessage(IEnumerable<Type> types)
		{
			var objectNames = types.Select(item => GetString(ChartObjectKeys[item])).ToArray();
			var message = new StringBuilder(GetString(DeleteAllQuestionKey));
			foreach (var objectName in objectNames)
			{
				message.AppendFormat("\n  ● {0}", objectName);
			}
			message.Append("?");
			return message.ToString();
		}

		/// <summary>
		/// Delegates to the view, so a view must be attached; OnClose clears it.
		/// </summary>
		public Image ToImage()
		{
			return View.ToImage();
		}
		#endregion

		#region IAlertRuntime Members

		/// <summary>
		/// The date is read from the bar at the index normalized by the bar service, while the raw
		/// index is what the inspection window receives when cursor tracking is enabled.
		/// </summary>
		private void OnCursorPositionChanged(CursorPositionChangedEventArgs args)
		{
			var barIndex = BarService.NormalizeIndex(args.BarIndex);
			CursorDate = Bars[barIndex].Date;
			CursorValue = args.Value;

			if (_dataInspectionProperties.TrackCursorMovements)
			{
				_inspectedBarIndex = args.BarIndex;
				UpdateDataInspection(args.Value);
			}
			else
			{
				_inspectedBarIndex = 0;
			}
		}

		#endregion

		/// <summary>
		/// Activation marks the chart as the inspected one and pushes its data to the inspection
		/// window.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
			IsInspected = true;
			UpdateDataInspection();
		}

		#region Stub methods

		public virtual void UpdateAlertPrice(int alertId, decimal value)
		{
		}

		public virtual void UpdateTriggerPrice(int orderId, decimal newTriggerPrice)
		{
		}

		public virtual void UpdateAttachedOrderTriggerPrice(int attachedOrderId, decimal newPrice)
		{
		}

		public virtual void UpdateIndicatorOrderPrice(Guid orderId, decimal newValue)
		{
		}

		public virtual void CopyPrices(Rectangle rectangle)
		{
		}

		/// <summary>
		/// Templates may be changed only while no strategy auto-trades.
		/// </summary>
		public virtual bool CanChangeTemplate()
		{
			return GetRunningStrategy() == null;
		}

		public virtual void MoveBalloonsToDefaultPosition()
		{
		}

		#endregion
		#region Private methods

		#region IAlertRuntime Members

		ITick IAlertRuntime.PrevTick
		{
			get { return _prevTick; }
		}

		/// <summary>
		/// An unknown frame gives no sources. Otherwise each output of every indicator and trading
		/// system in that frame becomes a source named "Name :: (Output)", and a ticks source named
		/// after the market is appended, so a market must be set.
		/// </summary>
		IEnumerable<SignalSourceInfo> IAlertRuntime.GetSources(Guid frameId)
		{
			return
				Frames.FirstOrDefault(p => p.Id == frameId) == null ?
					Enumerable.Empty<SignalSourceInfo>() :
					Objects.FindAll<IChartObject>(e => e.FrameId == frameId).OfType<IndicatorObject>().
							SelectMany(indicator => indicator.Adapter.Outputs, (indicator, output) => CreateSourceItem(indicator.AlgorithmId, indicator.Adapter.Name, output)).
							Concat(Objects.FindAll<IChartObject>(e => e.FrameId == frameId).OfType<TradingSystemObject>().
									SelectMany(tradingSystem => tradingSystem.Adapter.Outputs, (tradingSystem, output) => CreateSourceItem(tradingSystem.AlgorithmId, tradingSystem.Adapter.Name, output))).
							Concat(new[] { new SignalSourceInfo { DisplayName = Market.Name, IsTicks = true } }).ToArray();
		}

		private static SignalSourceInfo CreateSourceItem(Guid id, string name, IOutput output)
		{
			return new SignalSourceInfo
			{
				IndicatorId = id,
				DisplayName = name + " :: (" + output.Name + ")",
				OutputPropertyName = output.PropertyName
			};
		}

		/// <summary>
		/// Tick sources return the current tick's price for the selected price type, or null
		/// without a tick. Other sources are looked up only among IndicatorObject instances by
		/// algorithm id and output property name; element 0 of the output series is returned, with
		/// NaN mapped to null.
		/// </summary>
		decimal? IAlertRuntime.GetValue(SignalSourceInfo info)
		{
			if (info == null)
			{
				return null;
			}
			if (info.IsTicks)
			{
				return Tick?.GetPrice(SelectedPriceType);
			}
			var output = Objects.Find<IndicatorObject>(p => p.AlgorithmId == info.IndicatorId)?.Adapter.Outputs.FirstOrDefault(p => p.PropertyName == info.OutputPropertyName);
			if (output == null)
			{
				return null;
			}
			return !double.IsNaN(output.Series[0]) ? (decimal)output.Series[0] : (decimal?)null;
		}

		#endregion

		/// <summary>
		/// True when at least one object is not a NonSelectableObject; shared by all delete
		/// commands.
		/// </summary>
		private bool CanDeleteExecute()
		{
			return Objects.Any(e => !(e is NonSelectableObject));
		}

		/// <summary>
		/// Grouped by frame because the move visitor is resolved per frame id; each group is
		/// shifted by 30 in X and Y and only the body parts of the objects are moved.
		/// </summary>
		private void MoveObjects(IEnumerable<IChartObject> objects)
		{
			foreach (var byFrames in objects.GroupBy(e => e.FrameId))
			{
				var moveVisitor = ServiceLocator.Resolve<MoveVisitor>(byFrames.Key);
				moveVisitor.DeltaX = 30;
				moveVisitor.DeltaY = 30;

				var frameObjects = byFrames.ToArray();
				moveVisitor.AffectedParts = frameObjects.Select(e => e.BodyPart).ToArray();
				frameObjects.Visit(moveVisitor, Logger);
			}
		}

		/// <summary>
		/// Adds a balloon for the rate type when missing; it needs a frame of type Bars, otherwise
		/// First throws.
		/// </summary>
		private void CheckRateBaloon(RateType type)
		{
			var balloon = Objects.Find<RateBalloon>(e => e.RateType == type);
			if (balloon == null)
			{
				// Requires a frame of type Bars. First throws if there is none.
				balloon = new RateBalloon { RateType = type, FrameId = Frames.First(e => e.Type == FrameType.Bars).Id };
				Objects.Add(balloon);
			}
		}

		#region Init chart types

		/// <summary>
		/// The tick list is filtered from the full list, so both share the same ChartTypeInfo
		/// instances; this keeps references such as _selectedTickChartType comparable across the
		/// lists.
		/// </summary>
		private void InitChartTypes()
		{
			_allChartTypes = ListItemFactory.CreateChartTypes(SupportedChartTypes).ToArray();
			_tickChartTypes = _allChartTypes.Where(e => e.Type == ChartType.Lines || e.Type == ChartType.Bars).ToArray();

			AddChild(_allChartTypes);
			AddChild(_tickChartTypes);
		}

		#endregion

		/// <summary>
		/// Removes non-bar frames that hold no algorithm object and serve as no trading system's
		/// trend frame; the frames are copied to an array before removal so the collection is not
		/// changed while being enumerated.
		/// </summary>
		private void RemoveEmptyFrames()
		{
			var trendFrameIds = Objects.OfType<TradingSystemObject>().Where(o => o.TrendFrameId != null).Select(o => (Guid)o.TrendFrameId).Distinct();
			var usedFrameIds = Objects.OfType<AlgorithmObjectBase>().Select(o => o.FrameId).Distinct().Concat(trendFrameIds);
			Frames.Where(f => f.Type != FrameType.Bars && !usedFrameIds.Contains(f.Id)).ToArray().Foreach(e => Frames.Remove(e));
		}

		/// <summary>
		/// Binds each stored object of the given kind to the runner's adapter with the same
		/// algorithm id, removing the object when the runner has no such adapter.
		/// </summary>
		private void AttachObjects<TChartObject, TAlgorithmAdapter>(IAlgorithmRunner<TAlgorithmAdapter> runner)
				where TChartObject : IAlgorithmAwareObject<TAlgorithmAdapter>
				where TAlgorithmAdapter : class, IAlgorithmAdapter
		{
			foreach (var chartObject in Objects.ListAll<TChartObject>())
			{
				var adapter = runner.Get(chartObject.AlgorithmId);
				if (adapter == null)
				{
					Objects.Remove(chartObject);
				}
				else
				{
					chartObject.Adapter = adapter;
				}
			}
		}

		/// <param name="value">Optionally provided overwritten value</param>
		private void UpdateDataInspection(decimal value = 0)
		{
			if (!IsInspected)
			{
				return;
			}
			var inspectionDataProvider = ChartTypeService.InspectionDataProvider;
			if (inspectionDataProvider == null)
			{
				return;
			}

			inspectionDataProvider.BarIndex = _inspectedBarIndex;

			if (value != 0)
			{
				inspectionDataProvider.Value = value;
			}

			OnInspectionDataChanged(inspectionDataProvider);
		}

		private void OnInspectionDataChanged(IInspectionDataProvider inspectionDataProvider)
		{
			_inspectionDataChangedEvent.Publish(new InspectedDataChangedEventArgs(inspectionDataProvider));
		}

		/// <summary>
		/// Writes this market's own drawings under its id and the common algorithm objects under
		/// CommonObjectStateKey, replacing both entries, and returns the common objects.
		/// </summary>
		private IList<IChartObject> SaveObjects(int instrumentId)
		{
			var commonObjects = GetCommonObjects();
			State.Objects[instrumentId] = Objects.Except(commonObjects).GetState();
			State.Objects[CommonObjectStateKey] = commonObjects.GetState();
			return commonObjects;
		}

		/// <summary>
		/// Loads the drawings of <paramref name="newInstrumentId"/> beside the common algorithm
		/// objects. Leaving a market first saves its drawings; from CommonObjectStateKey (a
		/// restored state) the common objects are read from the state as well.
		/// </summary>
		private void InitializeObjects(int oldInstrumentId, int newInstrumentId)
		{
			if (State == null)
			{
				return;
			}

			var commonObjects = oldInstrumentId == CommonObjectStateKey
				? GetStoredObjects(CommonObjectStateKey)
				: SaveObjects(oldInstrumentId);
			Objects.Fill(commonObjects.Concat(GetStoredObjects(newInstrumentId)).ToArray());
		}

		/// <summary>
		/// A missing key or a null entry both give an empty list.
		/// </summary>
		private IList<IChartObject> GetStoredObjects(int key)
		{
			ChartObjectCollectionState objects;
			return State.Objects.TryGetValue(key, out objects) && objects != null ? objects.ToCollection() : new IChartObject[0];
		}

		/// <summary>
		/// Common objects are those tied to indicators or trading systems, including their
		/// balloons; everything else is a per-market drawing.
		/// </summary>
		private IChartObject[] GetCommonObjects()
		{
			return !Objects.IsEmpty() ? Objects.Where(e => e is IndicatorObject || e is IndicatorBalloonObject || e is TradingSystemObject || e is TradingSystemBalloonObject).ToArray()
							   : new IChartObject[0];
		}

		/// <summary>
		/// Rebuilt on each localization change so interval and price type names follow the
		/// language; the interval list instances are replaced, which is why callers pick the
		/// selected interval again.
		/// </summary>
		private void FillLists()
		{
			Intervals = ListItemFactory.CreateIntervals();

			PriceTypes = base.GetTranslation<PriceType>();
			OnPropertyChanged(nameof(SelectedPriceTypeName));
		}


		/// <summary>
		/// Reads the template's high-low period for the current interval and assigns it through the
		/// HighLowPeriod setter, which writes the same value back into the map.
		/// </summary>
		private void SetDomainPeriod()
		{
			HighLowPeriod = ((Dictionary<PeriodType, PeriodType>)Template.AppearanceTemplates.HighLowZones.Zones)[SelectedInterval.Period];
		}

		#endregion

		#region Fields

		private bool _isBusy = true;

		/// <summary>
		/// Starts as the shared empty array so IsEmpty and Bars work before any data arrives.
		/// </summary>
		private IDataBar[] _bars = EmptyBars;


		#endregion

		#region Diagnostic

		/// <summary>
		/// Dumps the current workspace state, the raw bars and the displayed bars grouped by bar
		/// kind as XML. Building the state also runs SaveObjects, so State.Objects is updated as a
		/// side effect.
		/// </summary>
		public string GetDiagnosticInfo()
		{
			var result = new StringBuilder();
			var state = GetCurrentState(GetStateAction.SaveWorkspace);
			result.AppendLine("State: " + XmlSerialaizerHelper.ToXml(state));
			if (_realBars != null)
			{
				result.AppendLine("Real Bars: " + XmlSerialaizerHelper.ToXml(_realBars.Select(x => (PriceBar)x).ToArray()));
			}
			else
			{
				result.AppendLine("real bars is null");
			}

			if (_bars != null)
			{
				result.AppendLine("PriceBar: " + XmlSerialaizerHelper.ToXml(_bars.OfType<PriceBar>().ToArray()));
				result.AppendLine("RenkoDataBar: " + XmlSerialaizerHelper.ToXml(_bars.OfType<RenkoDataBar>().ToArray()));
				result.AppendLine("PointFigureDataBar: " + XmlSerialaizerHelper.ToXml(_bars.OfType<PointFigureDataBar>().ToArray()));
			}
			else
			{
				result.AppendLine("Bars is null");
			}
			return result.ToString();
		}

		#endregion
	}
}
