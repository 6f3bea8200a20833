/*
 * Builds the global settings dialog. Each setting becomes a property item whose getter and setter
 * lambdas read and write settings objects taken from the property registry in the constructor:
 * global settings, print options, chart settings and client preferences. Initialize fills the
 * groups and subgroups through AddItems, with one helper per area, then sets the title and calls
 * the base. Whenever an item invokes its setter lambda, the value is written into those objects.
 * OnSubmit then handles the one-click disclaimer, copies the Equity trade amounts to Options and
 * Futures, saves the client preferences and publishes GlobalSettingsChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using IxneDor.Business.Events;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Time;
using SolnoTix;
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using JetBrains.Annotations;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters
{
    /// <summary>
    /// The JetBrains UsedImplicitly attribute tells code analysis that the type is created without
    /// a visible call, so it and its constructor are not reported as unused.
    /// </summary>
    [UsedImplicitly]
    public class GlobalSettingsPropertyAdapterViewModel : PropertyAdapterViewModel
    {
        #region constants

        /// <summary>
        /// Zero decimal places for the format that FormatInfo returns, so values format as whole
        /// numbers.
        /// </summary>
        private const int NumberDecimalDigits = 0;
        /// <summary>
        /// Lowest value the MaxBarsCount field accepts; its upper bound comes from the server
        /// settings instead. It is internal so other classes in the assembly can read it.
        /// </summary>
        internal const int MaxBarsCountMinValue = 100;
        /// <summary>
        /// Range and step for every favorite trade amount field built by BuildTradeAmount: 0 to
        /// 1,000,000 in steps of 1000.
        /// </summary>
        private const int MinTradeAmount = 0;
        private const int MaxTradeAmount = 1000000;
        private const int TradeAmountIncreament = 1000;

        //Keys
        private const string CommunicationsGroupKey = "GlobalSettingsProperty_Communications";
        /// <summary>
        /// GeneralGroupKey is the group shared by the Markets, Trading, favorite quantities,
        /// Workspaces, Printing and Miscellaneous sections; Communications and Sounds have their
        /// own groups.
        /// </summary>
        private const string GeneralGroupKey = "GlobalSettingsProperty_General";
        private const string FavoriteTradingQuantities = "GlobalSettingsProperty_FavoriteTradingQuantities";
        private const string MarketsKey = "GlobalSettingsProperty_Markets";
        private const string WorkspacesKey = "GlobalSettingsProperty_Workspaces";
        private const string DialogTitleKey = "GlobalSettingsProperty_Title";
        private const string TradingKey = "GlobalSettingsProperty_Trading";
        private const string RateFormatKey = "GlobalSettingsProperty_RateFormat";
        private const string TimeZoneKey = "GlobalSettingsProperty_TimeZone";
        private const string MiscellaneousKey = "GlobalSettingsProperty_Miscellaneous";
        private const string IsNotificationsEnabledKey = "GlobalSettingsProperty_IsNotificationsEnabled";
        private const string MaxBarsCountKey = "GlobalSettingsProperty_MaxBarsCount";
        private const string MaxEnvironmentBackupsCountKey = "GlobalSettingsProperty_MaxEnvironmentBackupsCount";
        private const string UseTradingSystemAlertsWindowKey = "GlobalSettingsProperty_UseTradingSystemAlertsWindow";
        private const string AutoSwichSelectionToolKey = "GlobalSettingsProperty_AutoSwichSelectionTool";
        private const string TradingModeKey = "GlobalSettingsProperty_TradingMode";
        private const string AutoRolloverKey = "GlobalSettingsProperty_AutoRolloverKey";

        private const string IsIndicatorDisclaimerKey = "GlobalSettingsProperty_IsIndicatorDisclaimer";
        private const string TradingDisclaimersKey = "GlobalSettingsProperty_TradingDisclaimers";
        private const string OneClickTradingFuncKey = "GlobalSettingsProperty_OneClickTradingFunctionality";
        private const string OcoTradingFuncTradesKey = "GlobalSettingsProperty_OcoTradingFunc_Trades";
        private const string OcoTradingFuncEditOrdersOnChartKey = "GlobalSettingsProperty_OcoTradingFunc_EditOrdersOnChart";
        private const string OcoTradingFuncCancelOrdersKey = "GlobalSettingsProperty_OcoTradingFunc_CancelOrders";
        private const string OcoTradingFuncTradesTooltipKey = "GlobalSettingsProperty_OcoTradingFunc_TradesTooltip";
        private const string OcoTradingFuncEditOrdersOnChartTooltipKey = "GlobalSettingsProperty_OcoTradingFunc_EditOrdersOnChartTooltip";
        private const string OcoTradingFuncCancelOrdersTooltipKey = "GlobalSettingsProperty_OcoTradingFunc_CancelOrdersTooltip";
        private const string OcoTradingFuncDescriptionKey = "GlobalSettingsProperty_OcoTradingFuncDescription";
        private const string IsOcoDisclaimerKey = "GlobalSettingsProperty_IsOcoDisclaimer";
        private const string IsTradingSystemDisclaimerRequiredKey = "GlobalSettingsProperty_IsTradingSystemDisclaimerRequired";
        private const string HedgePreferenceKey = "MultipleOrder_Hedge";
        private const string HedgePreferenceTooltipKey = "PropertyItem_HedgePreference_ToolTip";
        private const string ColorKey = "CommonGridProperty_ColorSubGroup";
        private const string FxPricingPreferenceKey = "GlobalSettingsProperty_FxPricingDisplay";
        private const string MaxVersionCountKey = "GlobalSettingsProperty_Workspace_MaxVersionCount";
        private const string AutoSaveIntervalKey = "GlobalSettingsProperty_Workspace_AutoSaveInterval";
        private const string SaveOnCloseKey = "GlobalSettingsProperty_Workspace_SaveOnClose";
        private const string SaveOnSwitchWorkspaceKey = "GlobalSettingsProperty_Workspace_SaveOnSwitchWorkspace";
        private const string SaveOnLogoutKey = "GlobalSettingsProperty_Workspace_SaveOnLogout";
        private const string AutoSaveTitleKey = "GlobalSettingsProperty_Workspace_AutoSaveTitle";
        private const string AmountKey = "GlobalSettingsProperty_Markets_Amount";
        private const string ChartTypeKey = "GlobalSettingsProperty_Markets_ChartType";
        private const string IntervalKey = "GlobalSettingsProperty_Markets_Interval";
        private const string ArrowUpColorKey = "AdvancedRatesProperty_ArrowUpColor";
        private const string ArrowDownColorKey = "AdvancedRatesProperty_ArrowDownColor";
        private const string PriceUpColorKey = "AdvancedRatesProperty_PriceUpColor";
        private const string PriceDownColorKey = "AdvancedRatesProperty_PriceDownColor";
        private const string ClosedMarketColorKey = "AdvancedRatesProperty_ClosedMarketColor";
        private const string SoundsGroupKey = "GlobalSettingsProperty_Sounds";
        /// <summary>
        /// In the Sounds group, General and Position hold single sounds. Each order key names one
        /// subgroup, and Place, Remove and Change label the three sounds inside every order
        /// subgroup.
        /// </summary>
        private const string GeneralKey = "GlobalSettingsProperty_Sounds_General";
        private const string PositionKey = "GlobalSettingsProperty_Sounds_Position";
        private const string LoginKey = "GlobalSettingsProperty_Sounds_Login";
        private const string AlertKey = "GlobalSettingsProperty_Sounds_Alert";
        private const string ErrorKey = "GlobalSettingsProperty_Sounds_Error";
        private const string ReconnectionKey = "GlobalSettingsProperty_Sounds_Reconnection";
        private const string DisconnectionKey = "GlobalSettingsProperty_Sounds_Disconnection";
        private const string PositionOpenKey = "GlobalSettingsProperty_Sounds_PositionOpen";
        private const string PositionCloseKey = "GlobalSettingsProperty_Sounds_PositionClose";
        private const string EntryStopBuyOrderKey = "GlobalSettingsProperty_Sounds_EntryStopBuyOrder";
        private const string EntryStopSellOrderKey = "GlobalSettingsProperty_Sounds_EntryStopSellOrder";
        private const string EntryLimitBuyOrderKey = "GlobalSettingsProperty_Sounds_EntryLimitBuyOrder";
        private const string EntryLimitSellOrderKey = "GlobalSettingsProperty_Sounds_EntryLimitSellOrder";
        private const string StopOrderKey = "GlobalSettingsProperty_Sounds_StopOrder";
        private const string LimitOrderKey = "GlobalSettingsProperty_Sounds_LimitOrder";
        private const string PlaceKey = "GlobalSettingsProperty_Sounds_Place";
        private const string RemoveKey = "GlobalSettingsProperty_Sounds_Remove";
        private const string ChangeKey = "GlobalSettingsProperty_Sounds_Change";

        #endregion

        #region Private Members

        /// <summary>
        /// Services used while items are built and on submit: time zones, server settings, dialogs,
        /// events, list items, trading permission and amount access.
        /// </summary>
        private readonly ITimeService _timeService;
        private readonly ISession _session;
        private readonly IEventAggregator _eventAggregator;
        private readonly IListItemFactory _listItemFactory;
        private readonly IInteractionService _interactionService;

        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// One-click trade mode as it stood when the dialog was created. OnSubmit compares it with
        /// the edited value to detect an off-to-on change.
        /// </summary>
        private readonly bool _isOneClickTradeModePrev;

        /// <summary>
        /// Settings objects taken from the property registry, which every item's lambdas read and
        /// write. OnSubmit itself calls Save only on _clientPreferenceSettings.
        /// </summary>
        private readonly GlobalSettingsPropertyViewModel _globalSettings;
        private readonly PrintOptionsPropertyViewModel _printOptions;
        private readonly IChartSettings _chartSettings;
        private readonly IClientPreferenceSettings _clientPreferenceSettings;
        #endregion

        #region ctors

        /// <summary>
        /// Number format with NumberDecimalDigits decimal places, fetched from DataFormatter on
        /// each read.
        /// </summary>
        public static NumberFormatInfo FormatInfo
        {
            get { return DataFormatter.GetNumberFormat(NumberDecimalDigits); }
        }

        public GlobalSettingsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IListItemFactory listItemFactory,
            IInteractionService interactionService,
            ITradingAdvisorService tradingAdvisorService, 
            ITimeService timeService,
            ISession session,
            IMarketsService marketsService)
            : base(localizationRegistry)
        {
            // Four dependencies are checked here. The remaining parameters are stored without a
            // check, and propertyRegistry is read right after these checks.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }


            if (listItemFactory == null)
            {
                throw new ArgumentNullException(nameof(listItemFactory));
            }

            if (interactionService == null)
            {
                throw new ArgumentNullException(nameof(interactionService));
            }

            if (tradingAdvisorService == null)
            {
                throw new ArgumentNullException(nameof(tradingAdvisorService));
            }

            // The settings objects are taken from the registry once here; every item built later
            // closes over these fields.
            _globalSettings = propertyRegistry.Properties.GlobalSettings;
            _printOptions = propertyRegistry.Properties.PrintOptions;

            _chartSettings = propertyRegistry.ChartProperties;
            _clientPreferenceSettings = propertyRegistry.Properties.ClientPreference;

            _eventAggregator = eventAggregator;
            _listItemFactory = listItemFactory;
            _interactionService = interactionService;
            _tradingAdvisorService = tradingAdvisorService;
            _timeService = timeService;
            _session = session;
            _marketsService = marketsService;
            // Taken before any item exists, so it holds the value from before any edit made in
            // this dialog.
            _isOneClickTradeModePrev = _globalSettings.IsOneClickTradeMode;

            // Opening width of 720 and minimum width of 600 for the dialog.
            DialogWidth = 720;
            DialogMinWidth = 600;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The helpers read session, server and service state now, so each item reflects that state
        /// at initialization. Trading has no helper: GetTradingItems is an iterator, so its items
        /// are created only when AddItems enumerates the sequence. All groups are added before
        /// Title is set and base.Initialize runs.
        /// </summary>
        public override void Initialize()
        {
            InitializeMarkets();
            AddItems(GeneralGroupKey, TradingKey, GetTradingItems());
            InitializeFavoriteTradingProperties();
            InitializeWorkspaces();
            InitializePrinting();
            InitializeMiscellaneous();
            InitializeCommunications();
            InitializeSounds();

            Title = GetString(DialogTitleKey);
            base.Initialize();
        }

        /// <summary>
        /// Collects the amount items of eight market types into one list for the
        /// FavoriteTradingQuantities subgroup. A type without amount access contributes nothing, so
        /// the subgroup can end up empty. Options and Futures are not listed, because OnSubmit
        /// gives them the Equity amounts.
        /// </summary>
        private void InitializeFavoriteTradingProperties()
        {
            List<ItemBase> list = new List<ItemBase>();

            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_InterestRates", MarketUnderlyingType.InterestRate));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Bonds", MarketUnderlyingType.Bond));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Sectors", MarketUnderlyingType.Sectors));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Metals", MarketUnderlyingType.Metals));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Indices", MarketUnderlyingType.Index));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Commodities", MarketUnderlyingType.Commodity));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_Equities", MarketUnderlyingType.Equity));
            list.AddRange(BuildAmountItem("GlobalSettingsProperty_FavoriteTradingQuantities_FX", MarketUnderlyingType.FX));

            AddItems(GeneralGroupKey, FavoriteTradingQuantities, list);
        }

        /// <summary>
        /// Returns the four pair items for one market type followed by its heading, or an empty
        /// list when HasAmountAccess denies the type. The heading comes after its fields, the same
        /// order the other sections here use.
        /// </summary>
        private IEnumerable<ItemBase> BuildAmountItem(string key, MarketUnderlyingType type)
        {
            var list = new List<ItemBase>();

            if (!_marketsService.HasAmountAccess(type))
            {
                return list;
            }

            // Pairs 4 down to 1. Together with the two slots per pair in BuildTradeAmount, these
            // cover indices 0 to 7 of TradeAmounts[type].
            list.Add(BuildTradeAmount(4, type));
            list.Add(BuildTradeAmount(3, type));
            list.Add(BuildTradeAmount(2, type));
            list.Add(BuildTradeAmount(1, type));
            list.Add(new GroupTitlePropertyItem(LocalizationRegistry, key));

            return list;
        }

        /// <summary>
        /// Builds one row that shows two amounts of the same market type. The left side edits slot
        /// number-1 and is labeled with number; the right side edits slot number+3 and is labeled
        /// with number+4. For number 2, the row edits indices 1 and 5 and shows the localized
        /// amount label followed by 2 and 6. number must be 1 to 4, and TradeAmounts[type] needs at
        /// least eight entries.
        /// </summary>
        private PairNumericPropertyItem BuildTradeAmount(int number, MarketUnderlyingType type)
        {
            // The label is looked up once per row, and each half appends its own slot number to
            // it. The lambdas index TradeAmounts[type] on every call. The setters cast the double
            // to int before converting to decimal, so fractions are truncated: 2500.9 is stored as
            // 2500.
            var keyName = GetString(AmountKey);

            return new PairNumericPropertyItem(LocalizationRegistry,
                () => (double)_globalSettings.TradeAmounts[type][number - 1],
                value => _globalSettings.TradeAmounts[type][number - 1] = (decimal)(int)value,
                keyName + " " + number,
                () => (double)_globalSettings.TradeAmounts[type][number + 3],
                value => _globalSettings.TradeAmounts[type][number + 3] = (decimal)(int)value, keyName + " " + (number + 4))
            {
                MaxValue = MaxTradeAmount,
                MinValue = MinTradeAmount,
                Increment = TradeAmountIncreament
            };
        }

        /// <summary>
        /// The method is async void, so callers cannot await it. The base submit and the disclaimer
        /// check run synchronously; the save completes after the await, and an exception from Save
        /// is raised on the captured synchronization context instead of reaching the caller.
        /// </summary>
        protected override async void OnSubmit()
        {
            // The base submit runs first, and the checks below read _globalSettings as it stands
            // afterwards.
            base.OnSubmit();

            // The disclaimer appears only when one-click mode changed from off to on and
            // IsOcoDisclaimer is set. It is skipped if the mode was already on when the dialog
            // opened, or if the disclaimer is switched off.
            if (!_isOneClickTradeModePrev
                && _globalSettings.IsOneClickTradeMode
                && _globalSettings.IsOcoDisclaimer)
            {
                var res = _interactionService.ShowDialog<OneClickOrderDisclaimerView, OneClickOrderDisclaimerViewModel>(null);
                // Any result other than true, including null, turns one-click mode back off before
                // saving.
                if (res != true)
                {
                    _globalSettings.IsOneClickTradeMode = false;
                }
            }

            // The chain assigns right to left: Futures gets the Equity entry, then Options gets
            // the same value. After every submit, both therefore mirror Equity, whatever they held
            // before.
            _globalSettings.TradeAmounts[MarketUnderlyingType.Options] = _globalSettings.TradeAmounts[MarketUnderlyingType.Futures] = _globalSettings.TradeAmounts[MarketUnderlyingType.Equity];

            // Save is awaited before publishing, so GlobalSettingsChangedEvent listeners run only
            // after the client preferences are stored; if Save throws, the event is not published.
            await _clientPreferenceSettings.Save();
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Publish(EventArgs.Empty);
        }

        #endregion
        #region Property Items

        /// <summary>
        /// The price update frequency item is always added. The alert items depend on server
        /// settings read at initialization.
        /// </summary>
        private void InitializeCommunications()
        {
            AddItems(CommunicationsGroupKey, "GlobalSettingsProperty_Communications_Common",
                new EnumPropertyItem(LocalizationRegistry, () => _globalSettings.PriceUpdateFrequency,
                    value => _globalSettings.PriceUpdateFrequency = (PriceUpdateFrequency)value,
                    "GlobalSettingsProperty_Communications_Common_PriceUpdateFrequency", GetModels<PriceUpdateFrequency>()));

            // With price alerts off on the server, neither alert item is added, whatever
            // ShowPriceAlertsEmail says.
            if (!_session.ServerSettings.ShowPriceAlerts)
            {
                return;
            }

            // The email item is added only when the server also allows email alerts. A null from
            // it is stored as true, and it uses the same AlertList_Title subgroup key as the push
            // item.
            if (_session.ServerSettings.ShowPriceAlertsEmail)
            {
                AddItems(CommunicationsGroupKey, "AlertList_Title",
                    new OnOffPropertyItem(LocalizationRegistry,
                        () => _clientPreferenceSettings.AlertsEmail,
                        value => _clientPreferenceSettings.AlertsEmail = value ?? true,
                        "PriceAlerts_Settings_Email"));

            }

            // Push notifications do not depend on ShowPriceAlertsEmail. As with email, a null from
            // the item is written as true.
            AddItems(CommunicationsGroupKey, "AlertList_Title",
                new OnOffPropertyItem(LocalizationRegistry,
                    () => _clientPreferenceSettings.AlertsPushNotification,
                    value => _clientPreferenceSettings.AlertsPushNotification = value ?? true,
                    "PriceAlerts_Settings_PushNotification"));
        }

        /// <summary>
        /// Margins may be null in _printOptions, and the margin getters then return null instead of
        /// a number. Print mode is not stored as an enum: FullColor maps to IsColorPrint true, and
        /// every other PrintMode value maps to false. The title font item uses the default font as
        /// its NullValue.
        /// </summary>
        private void InitializePrinting()
        {
            // Read once and passed as the last constructor argument of each margin field. The
            // setters call GetDefaultMargins again whenever they have to create Margins.
            var defaultMargins = _printOptions.GetDefaultMargins();
            // The getters and the setters read _printOptions.Margins on each call, so the fields
            // show values once a setter creates margins.

            AddItems(GeneralGroupKey, "GlobalSettingsProperty_Printing",
                new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins == null ? (double?)null : _printOptions.Margins.Right,
                    value =>
                    {
                        // A null input leaves the margins untouched. Otherwise a missing Margins
                        // is first created from the defaults, so the first edit of one side also
                        // gives the other three sides their default values. The value is truncated
                        // to int, so 12.7 becomes 12.
                        if (value.HasValue)
                        {
                            if (_printOptions.Margins == null)
                            {
                                _printOptions.Margins = _printOptions.GetDefaultMargins();
                            }
                            _printOptions.Margins.Right = (int)value.Value;
                        }
                    }, "GlobalSettingsProperty_Printing_Margin_Right", defaultMargins.Right),
                new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins == null ? (double?)null : _printOptions.Margins.Left,
                    value =>
                    {
                        // The left margin follows the same rule as the right: null is ignored,
                        // Margins is created from the defaults if absent, and the value is
                        // truncated.
                        if (value.HasValue)
                        {
                            if (_printOptions.Margins == null)
                            {
                                _printOptions.Margins = _printOptions.GetDefaultMargins();
                            }
                            _printOptions.Margins.Left = (int)value.Value;
                        }
                    }, "GlobalSettingsProperty_Printing_Margin_Left", defaultMargins.Left),
                new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins == null ? (double?)null : _printOptions.Margins.Bottom,
                    value =>
                    {
                        // The bottom side uses the same null handling and on-demand creation of
                        // Margins.
                        if (value.HasValue)
                        {
                            if (_printOptions.Margins == null)
                            {
                                _printOptions.Margins = _printOptions.GetDefaultMargins();
                            }
                            _printOptions.Margins.Bottom = (int)value.Value;
                        }
                    }, "GlobalSettingsProperty_Printing_Margin_Bottom", defaultMargins.Bottom),
                new NumericPropertyItem(LocalizationRegistry, () => _printOptions.Margins == null ? (double?)null : _printOptions.Margins.Top,
                    value =>
                    {
                        // The top side uses the same null handling and on-demand creation of
                        // Margins.
                        if (value.HasValue)
                        {
                            if (_printOptions.Margins == null)
                            {
                                _printOptions.Margins = _printOptions.GetDefaultMargins();
                            }
                            _printOptions.Margins.Top = (int)value.Value;
                        }
                    }, "GlobalSettingsProperty_Printing_Margin_Top", defaultMargins.Top),
                new EnumPropertyItem(LocalizationRegistry,
                    () => _printOptions.MarginUnits,
                    value => _printOptions.MarginUnits = (MarginUnits)value, "GlobalSettingsProperty_Printing_Margin_Units",
                    GetModels<MarginUnits>()),
                new GroupTitlePropertyItem(LocalizationRegistry, "GlobalSettingsProperty_Printing_Margin"),
                new EnumPropertyItem(LocalizationRegistry,
                    () => _printOptions.IsColorPrint ? PrintMode.FullColor : PrintMode.BlackAndWhite,
                    value => _printOptions.IsColorPrint = (PrintMode)value == PrintMode.FullColor,
                    "GlobalSettingsProperty_Printing_PrintMode", GetModels<PrintMode>()),
                new FontPropertyItem(LocalizationRegistry,
                    () => _printOptions.TitleFont,
                    value => _printOptions.TitleFont = value,
                    "GlobalSettingsProperty_Printing_TitleFont")
                {
                    NullValue = _printOptions.GetDefaultFont()
                });
        }

        /// <summary>
        /// The three save switches write false for a null value. Auto-save interval is limited to 1
        /// through 1440 on the item, while the version count gets no bounds here.
        /// </summary>
        private void InitializeWorkspaces()
        {
            AddItems(GeneralGroupKey, WorkspacesKey,
                new YesNoPropertyItem(LocalizationRegistry,
                    () => _globalSettings.Workspaces.SaveOnLogout,
                    value => _globalSettings.Workspaces.SaveOnLogout = value ?? default(bool),
                    SaveOnLogoutKey),
                new YesNoPropertyItem(LocalizationRegistry,
                    () => _globalSettings.Workspaces.SaveOnSwitchWorkspace,
                    value => _globalSettings.Workspaces.SaveOnSwitchWorkspace = value ?? default(bool),
                    SaveOnSwitchWorkspaceKey),
                new YesNoPropertyItem(LocalizationRegistry,
                    () => _globalSettings.Workspaces.SaveOnClose,
                    value => _globalSettings.Workspaces.SaveOnClose = value ?? default(bool),
                    SaveOnCloseKey),
                new GroupTitlePropertyItem(LocalizationRegistry, AutoSaveTitleKey),
                new NumericPropertyItem(LocalizationRegistry,
                    () => _globalSettings.Workspaces.AutoSaveInterval,
                    value =>
                    {
                        // A cleared field keeps the previous interval instead of writing zero;
                        // other values are truncated to int.
                        if (value.HasValue)
                        {
                            _globalSettings.Workspaces.AutoSaveInterval = (int)value.Value;
                        }
                    }, AutoSaveIntervalKey)
                {
                    MinValue = 1,
                    MaxValue = 1440
                },
                new NumericPropertyItem(LocalizationRegistry,
                    () => _globalSettings.Workspaces.MaxVersionCount,
                    value =>
                    {
                        // As with the interval, null leaves MaxVersionCount unchanged, and 3.9
                        // would be stored as 3.
                        if (value.HasValue)
                        {
                            _globalSettings.Workspaces.MaxVersionCount = (int)value.Value;
                        }
                    }, MaxVersionCountKey));
        }

        /// <summary>
        /// Adds five color items followed by their Colors heading, then the chart type and interval
        /// pickers, which receive _listItemFactory. Last comes the auto-rollover switch, which
        /// stores null as false.
        /// </summary>
        private void InitializeMarkets()
        {
            AddItems(GeneralGroupKey, MarketsKey,
                new ColorPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.ArrowUpColor,
                    value => _globalSettings.MarketSettings.ArrowUpColor = value, ArrowUpColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.ArrowDownColor,
                    value => _globalSettings.MarketSettings.ArrowDownColor = value,
                    ArrowDownColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.PriceUpColor,
                    value => _globalSettings.MarketSettings.PriceUpColor = value, PriceUpColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.PriceDownColor,
                    value => _globalSettings.MarketSettings.PriceDownColor = value,
                    PriceDownColorKey),
                new ColorPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.ClosedMarketColor,
                    value => _globalSettings.MarketSettings.ClosedMarketColor = value,
                    ClosedMarketColorKey),

                new GroupTitlePropertyItem(LocalizationRegistry, ColorKey),
                new ChartTypePropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.ChartType,
                    value => _globalSettings.MarketSettings.ChartType = value, ChartTypeKey,
                    _listItemFactory),
                new PeriodPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MarketSettings.Interval,
                    value => _globalSettings.MarketSettings.Interval = value, IntervalKey,
                    _listItemFactory),
                new YesNoPropertyItem(LocalizationRegistry,
					() => _globalSettings.MarketSettings.AutoRollover,
					value => _globalSettings.MarketSettings.AutoRollover = value ?? default(bool),
					AutoRolloverKey)
				);
        }


        /// <summary>
        /// Because this is an iterator, nothing here runs until the sequence is enumerated. Each
        /// enumeration builds new items and reads the session, settings and trading advisor again.
        /// The three OCO switches take IsEnabled from IsOneClickTradeMode at that moment and store
        /// true for a null value; the three disclaimer switches store false.
        /// </summary>
        private IEnumerable<ItemBase> GetTradingItems()
        {
            yield return new OnOffPropertyItem(LocalizationRegistry,
                () => _globalSettings.IsOcoCancelOrdersEnabled,
                value => _globalSettings.IsOcoCancelOrdersEnabled = value ?? true, OcoTradingFuncCancelOrdersKey)
            {
                Tooltip = GetString(OcoTradingFuncCancelOrdersTooltipKey),
                TooltipDuration = 30000,
                IsEnabled = _globalSettings.IsOneClickTradeMode
            };

            yield return new OnOffPropertyItem(LocalizationRegistry,
                () => _globalSettings.IsOcoEditOnChartEnabled,
                value => _globalSettings.IsOcoEditOnChartEnabled = value ?? true, OcoTradingFuncEditOrdersOnChartKey)
            {
                Tooltip = GetString(OcoTradingFuncEditOrdersOnChartTooltipKey),
                TooltipDuration = 30000,
                IsEnabled = _globalSettings.IsOneClickTradeMode
            };

            yield return new OnOffPropertyItem(LocalizationRegistry,
                () => _globalSettings.IsOcoTradingEnabled,
                value => _globalSettings.IsOcoTradingEnabled = value ?? true, OcoTradingFuncTradesKey)
            {
                Tooltip = GetString(OcoTradingFuncTradesTooltipKey),
                TooltipDuration = 30000,
                IsEnabled = _globalSettings.IsOneClickTradeMode
            };

            // Heading with a description for the three OCO switches before it.
            yield return new GroupTitleWithDescriptionPropertyItem(LocalizationRegistry, OneClickTradingFuncKey, OcoTradingFuncDescriptionKey);

            yield return new ShowHidePropertyItem(LocalizationRegistry,
                () => _globalSettings.IsTradingSystemDisclaimerRequired,
                value => _globalSettings.IsTradingSystemDisclaimerRequired = value ?? default(bool), IsTradingSystemDisclaimerRequiredKey);

            yield return new ShowHidePropertyItem(LocalizationRegistry,
                () => _globalSettings.IsOcoDisclaimer,
                value => _globalSettings.IsOcoDisclaimer = value ?? default(bool), IsOcoDisclaimerKey);

            yield return new ShowHidePropertyItem(LocalizationRegistry,
                () => _globalSettings.IsIndicatorDisclaimer,
                value => _globalSettings.IsIndicatorDisclaimer = value ?? default(bool), IsIndicatorDisclaimerKey);

            // Heading for the three disclaimer switches before it.
            yield return new GroupTitlePropertyItem(LocalizationRegistry, TradingDisclaimersKey);

            // The hedge preference is offered only when the server settings mark the account as
            // FIFO. It writes to the client preferences that OnSubmit saves, and null becomes
            // false.
            if (_session.ServerSettings.AccountSettingIsFifo)
            {
                yield return new OnOffPropertyItem(LocalizationRegistry,
                    () => _clientPreferenceSettings.Hedge,
                    value => _clientPreferenceSettings.Hedge = value ?? false, HedgePreferenceKey)
                {
                    Tooltip = GetString(HedgePreferenceTooltipKey),
                    TooltipDuration = 30000
                };
            }

            // A null OneLineFxPricing falls back to the server setting for display. Any write from
            // the item stores a non-null value, because null becomes false, and after that the
            // server setting no longer shows through.
            yield return new FxPricingPropertyItem(LocalizationRegistry,
                () => _globalSettings.OneLineFxPricing ?? _session.ServerSettings.OneLineFxPricing,
                value => _globalSettings.OneLineFxPricing = value ?? false, FxPricingPreferenceKey);

            // The item edits the time zone by its id, so TimeZone must be set when this getter
            // runs. The setter turns the id back into a TimeZoneInfo through GetTimeZone.
            yield return new TimeZonePropertyItem(LocalizationRegistry,
                () => _globalSettings.TimeZone.Id,
                value => _globalSettings.TimeZone = GetTimeZone(value), TimeZoneKey);


            yield return new RateFormatPropertyItem(LocalizationRegistry,
                    () => _globalSettings.RateFormat,
                    value => _globalSettings.RateFormat = value, RateFormatKey);
            // The trading mode switch is disabled when CanTrade(null) returns false, and it stores
            // null as false. Its value is what OnSubmit compares with _isOneClickTradeModePrev.
            yield return new TradingModePropertyItem(LocalizationRegistry,
                    () => _globalSettings.IsOneClickTradeMode, value => _globalSettings.IsOneClickTradeMode = value ?? false, TradingModeKey)
                    {IsEnabled = _tradingAdvisorService.CanTrade(null)};
        }

        /// <summary>
        /// Get timezone.
        /// </summary>
        /// <param name="id">The time zone id.</param>
        /// <returns>TimeZone object according to id.</returns>
        private TimeZoneInfo GetTimeZone(string id)
        {
            // When the time service returns null for the id, the local zone is used instead.
            return _timeService.GetTimeZone(id) ?? _timeService.Local;
        }

        /// <summary>
        /// Null handling differs per item here. The backup count falls back to
        /// DefaultMaxEnvironmentBackupsCount, the selection-tool switch to true, and the alerts
        /// window and notifications switches to false, while MaxBarsCount ignores null. The
        /// selection-tool switch writes to _chartSettings, not _globalSettings.
        /// </summary>
        private void InitializeMiscellaneous()
        {
            AddItems(GeneralGroupKey, MiscellaneousKey,
                new NumericPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MaxEnvironmentBackupsCount,
                    value => _globalSettings.MaxEnvironmentBackupsCount = (int)(value ?? GlobalSettingsPropertyViewModel.DefaultMaxEnvironmentBackupsCount),
                    MaxEnvironmentBackupsCountKey),
                new TradingSystemAlertsModePropertyItem(LocalizationRegistry,
                    () => _globalSettings.UseTradingSystemAlertsWindow,
                    value => _globalSettings.UseTradingSystemAlertsWindow = value ?? default(bool), UseTradingSystemAlertsWindowKey),
                new ShowHidePropertyItem(LocalizationRegistry,
                    () => _globalSettings.IsNotificationsEnabled,
                    value => _globalSettings.IsNotificationsEnabled = value ?? default(bool), IsNotificationsEnabledKey),
                new YesNoPropertyItem(LocalizationRegistry,
                    () => _chartSettings.AutoSwichSelectionTool,
                    value => _chartSettings.AutoSwichSelectionTool = value ?? true, AutoSwichSelectionToolKey),
                new NumericPropertyItem(LocalizationRegistry,
                    () => _globalSettings.MaxBarsCount,
                    value =>
                    {
                        // A cleared field keeps the previous bar count; other values are truncated
                        // to int.
                        if (value != null)
                        {
                            _globalSettings.MaxBarsCount = (int)value.Value;
                        }
                    }, MaxBarsCountKey)
                {
                    // The upper bound comes from the server settings read at initialization, and
                    // the lower bound is MaxBarsCountMinValue.
                    MaxValue = _session.ServerSettings.MaxBarsCountMaxValue,
                    MinValue = MaxBarsCountMinValue,
                });
        }

        /// <summary>
        /// The Sounds object is read once into a local, and every lambda below captures that local.
        /// The items therefore keep editing this instance even if _globalSettings.Sounds is later
        /// replaced.
        /// </summary>
        private void InitializeSounds()
        {
            var globalSettings = _globalSettings.Sounds;

            // General sounds: error, disconnection, reconnection, alert and login, each edited
            // directly on the captured object.
            AddItems(SoundsGroupKey, GeneralKey, new ItemBase[]
            {
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.Error, value => globalSettings.Error = value,
                    ErrorKey),
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.Disconnection, value => globalSettings.Disconnection = value,
                    DisconnectionKey),
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.Reconnection, value => globalSettings.Reconnection = value,
                    ReconnectionKey),
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.Alert, value => globalSettings.Alert = value, AlertKey),
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.Login, value => globalSettings.Login = value, LoginKey)
            });

            // Position sounds: close and open, bound the same way.
            AddItems(SoundsGroupKey, PositionKey, new ItemBase[]
            {
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.PositionClose, value => globalSettings.PositionClose = value, PositionCloseKey),
                new SoundPropertyItem(LocalizationRegistry, () => globalSettings.PositionOpen, value => globalSettings.PositionOpen = value, PositionOpenKey)
            });

            // Six order subgroups, each with the same Change, Remove and Place items bound to that
            // order's OrderSoundModel.
            AddOrderSoundItem(globalSettings.EntryStopBuyOrder, EntryStopBuyOrderKey);
            AddOrderSoundItem(globalSettings.EntryStopSellOrder, EntryStopSellOrderKey);
            AddOrderSoundItem(globalSettings.EntryLimitBuyOrder, EntryLimitBuyOrderKey);
            AddOrderSoundItem(globalSettings.EntryLimitSellOrder, EntryLimitSellOrderKey);
            AddOrderSoundItem(globalSettings.StopOrder, StopOrderKey);
            AddOrderSoundItem(globalSettings.LimitOrder, LimitOrderKey);
        }

        /// <summary>
        /// The lambdas capture the model parameter, so each call binds its three items to the
        /// OrderSoundModel passed in, as read from Sounds when InitializeSounds ran.
        /// </summary>
        private void AddOrderSoundItem(OrderSoundModel model, string subgroupKey)
        {
            AddItems(SoundsGroupKey, subgroupKey, new ItemBase[]
            {
                new SoundPropertyItem(LocalizationRegistry, () => model.Change, value => model.Change = value, ChangeKey),
                new SoundPropertyItem(LocalizationRegistry, () => model.Remove, value => model.Remove = value, RemoveKey),
                new SoundPropertyItem(LocalizationRegistry, () => model.Place, value => model.Place = value, PlaceKey)
            });
        }

        #endregion
    }
}
