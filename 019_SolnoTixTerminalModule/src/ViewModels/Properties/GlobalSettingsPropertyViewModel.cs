using System;

using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.Services.Time;
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;

using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Class GlobalSettingsPropertyViewModel.
    /// Implements the <see cref="SolnoTix.UI.ViewModels.Properties.EditablePropertyViewModelBase{SolnoTix.TerminalModule.ViewModels.Properties.Adapters.GlobalSettingsPropertyAdapterViewModel}" />
    /// </summary>
    /// <seealso cref="SolnoTix.UI.ViewModels.Properties.EditablePropertyViewModelBase{SolnoTix.TerminalModule.ViewModels.Properties.Adapters.GlobalSettingsPropertyAdapterViewModel}" />
    public sealed class GlobalSettingsPropertyViewModel : EditablePropertyViewModelBase<GlobalSettingsPropertyAdapterViewModel>
    {
        #region Fields
        /// <summary>
        /// Used both by SetDefaultState and as the restore fallback, so the two paths agree.
        /// </summary>
        private const int DefaultMaxBarsCount = 500;
        private const int DefaultMaxEnvironmentBackupsCount = 10;

        private const string InitialyKey = "Initialy";
        private const string MarketSettingsKey = "MarketSettings";
        private const string RateFormatKey = "RateFormat";
        private const string TimeZoneIdKey = "TimeZoneId";
        private const string MaxBarsCountKey = "MaxBarsCount";
        private const string IsNotificationsEnabledKey = "IsNotificationsEnabled";
        private const string SoundsKey = "Sounds";
        private const string WorkspacesKey = "Workspaces";
        private const string TradeAmountsKey = "TradeAmounts";
        private const string IsOcoDisclaimerKey = "IsOcoDisclaimer";
        private const string IsIndicatorDisclaimerKey = "IsIndicatorDisclaimer";
        private const string IsOneClickTradeModeKey = "IsOneClickTradeMode";
        private const string MaxEnvironmentBackupsCountKey = "MaxEnvironmentBackupsCount";
        private const string IsExpandedMarginCalculatorKey = "IsExpandedMarginCalculator";
        private const string IsExpandedStopLimitCollectionKey = "IsExpandedStopLimitCollection";
        private const string PriceUpdateFrequencyKey = "PriceUpdateFrequency";
        private const string UseTradingSystemAlertsWindowKey = "UseTradingSystemAlertsWindow";
        private const string IsTradingSystemDisclaimerRequiredKey = "IsTradingSystemDisclaimerRequired";
        private const string OneLineFxPricingKey = "OneLineFxPricing";
        
        private readonly ITimeService _timeService;
        private readonly Func<IPropertyRegistry> _getPropertyRegistry;
        private readonly IBrandedAppInfoProvider _appInfoProvider;
        #endregion

        #region Properties
        /// <summary>
        /// The registry is obtained through the accessor on every use rather than captured at
        /// construction.
        /// </summary>
        private IPropertyRegistry PropertyRegistry
        {
            get
            {
                return _getPropertyRegistry();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="GlobalSettingsPropertyViewModel"/> is initialy.
        /// </summary>
        /// <value><c>true</c> if initialy; otherwise, <c>false</c>.</value>
        public bool Initialy { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is one click trade mode.
        /// </summary>
        /// <value><c>true</c> if this instance is one click trade mode; otherwise, <c>false</c>.</value>
        public bool IsOneClickTradeMode { get; set; }

        /// <summary>
        /// Gets or sets the rate format.
        /// </summary>
        public RateFormats RateFormat { get; set; }

        /// <summary>
        /// Gets or sets the time zone.
        /// </summary>
        public TimeZoneInfo TimeZone { get; set; }

        /// <summary>
        /// Gets or sets the maximum bars count.
        /// </summary>
        public int MaxBarsCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GlobalSettingsPropertyViewModel"/> is notifications enabled.
        /// </summary>
        /// <value><c>true</c> if notifications enabled; otherwise, <c>false</c>.</value>
        public bool IsNotificationsEnabled { get; set; }
        
        /// <summary>
        /// Sounds property model.
        /// </summary>
        public SoundPropertyModel Sounds { get; set; }

        /// <summary>
        /// Gets or sets the market settings.
        /// </summary>
        public TerminalMarketPropertyInfo MarketSettings { get; set; }

        /// <summary>
        /// Workspaces settings.
        /// </summary>
        public DesktopWorkspacesSettings Workspaces { get; set; }

        /// <summary>
        /// Gets or sets the trade amounts.
        /// </summary>
        public SerializableDictionary<MarketUnderlyingType, decimal[]> TradeAmounts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GlobalSettingsPropertyViewModel" /> is oco disclaimer.
        /// </summary>
        /// <value><c>true</c> if oco disclaimer; otherwise, <c>false</c>.</value>
        public bool IsOcoDisclaimer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GlobalSettingsPropertyViewModel" /> is indicator disclaimer.
        /// </summary>
        /// <value><c>true</c> if indicator disclaimer; otherwise, <c>false</c>.</value>
        public bool IsIndicatorDisclaimer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is trading system disclaimer required].
        /// </summary>
        /// <value><c>true</c> if [is trading system disclaimer required]; otherwise, <c>false</c>.</value>
        public bool IsTradingSystemDisclaimerRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether trading system alerts are shown in a window.
        /// </summary>
        /// <value><c>true</c> if trading system alerts window is used; otherwise, <c>false</c>.</value>
        public bool UseTradingSystemAlertsWindow { get; set; }
        
        /// <summary>
        /// Gets or sets the maximum environment backups count.
        /// </summary>
        public int MaxEnvironmentBackupsCount { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether state for margin calculator window is expanded.
        /// </summary>
        public bool IsExpandedMarginCalculator { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the stop/limit collection is expanded.
        /// </summary>
        public bool IsExpandedStopLimitCollection { get; set; }

        /// <summary>
        /// Gets or sets the price update frequency.
        /// </summary>
        public PriceUpdateFrequency PriceUpdateFrequency { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [FX pricing in one line format].
        /// </summary>
        public bool? OneLineFxPricing { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalSettingsPropertyViewModel" /> class.
        /// </summary>
        /// <param name="interactionService">The interaction service.</param>
        /// <param name="timeService">The time service.</param>
        /// <param name="getPropertyRegistry">Accessor for the <see cref="IPropertyRegistry"/> instance.</param>
        /// <param name="appInfoProvider">The application information provider.</param>
        /// <param name="eventAggregator">Contains composite events.</param>
        public GlobalSettingsPropertyViewModel(
            IInteractionService interactionService,
            ITimeService timeService,
            Func<IPropertyRegistry> getPropertyRegistry,
            IBrandedAppInfoProvider appInfoProvider,
            IEventAggregator eventAggregator)
            : base(interactionService)
        {
            _timeService = timeService;
            _getPropertyRegistry = getPropertyRegistry;
            _appInfoProvider = appInfoProvider;
            // Trade amounts are set here because SetDefaultState does not reset them; they change
            // only through this call or a restore.
            TradeAmounts = GetTradeAmounts();

            // The child models must exist before SetDefaultState, which calls SetDefaultState on
            // Sounds, MarketSettings and Workspaces.
            CreateChildModels();
            SetDefaultState();
            // The subscription is made after defaults are set, so OneLineFxPricing is already null
            // when the first server settings arrive.
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
        }
        #endregion

        #region Methods
        #region Static methods
        /// <summary>
        /// Builds a fresh dictionary with one entry per MarketUnderlyingType value. Each entry is
        /// an eight-slot array where only the first four presets are filled (5000, 10000, 15000,
        /// 100000) and slots 4 to 7 stay 0. Each call returns new arrays, so callers never share
        /// them.
        /// </summary>
        private static SerializableDictionary<MarketUnderlyingType, decimal[]> GetTradeAmounts()
        {
            var result = new SerializableDictionary<MarketUnderlyingType, decimal[]>();

            foreach (var value in EnumHelper.GetValues<MarketUnderlyingType>())
            {
                var amounts = new decimal[8];
                amounts[0] = 5000;
                amounts[1] = 10000;
                amounts[2] = 15000;
                amounts[3] = 100000;

                result.Add(value, amounts);
            }

            return result;
        }
        #endregion
        
        #region Base overrides
        /// <summary>
        /// Occurs, when the user executes the <see cref="EditablePropertyViewModelBase{TAdapter}.EditCommand" /> command.
        /// </summary>
        protected override void OnEditExecuted()
        {
            var result = InteractionService.ShowPropertiesDialog<GlobalSettingsPropertyAdapterViewModel>();

            // A null dialog result counts as cancelled; settings are saved only on an explicit
            // true.
            if (result ?? false)
            {
                PropertyRegistry.SaveGlobalSettings();
            }
        }
        #endregion

        /// <summary>
        /// Creates the nested settings objects that SetDefaultState and GetState rely on being
        /// non-null.
        /// </summary>
        private void CreateChildModels()
        {
            Sounds = new SoundPropertyModel();
            Workspaces = new DesktopWorkspacesSettings();
            // Colors are taken from the branded configuration so market settings render with the
            // app's palette from the start.
            MarketSettings = new TerminalMarketPropertyInfo
            {
                Colors = _appInfoProvider.Configuration.Colors
            };
        }

        /// <exclude />
        public override void SetDefaultState()
        {
            // The base reset runs first so this class's values are the ones left in place.
            base.SetDefaultState();

            Initialy = true;
            Sounds.SetDefaultState();

            TimeZone = TimeZoneInfo.Local;
            MaxBarsCount = DefaultMaxBarsCount;
            IsNotificationsEnabled = true;
            MarketSettings.SetDefaultState();
            Workspaces.SetDefaultState();
            IsOcoDisclaimer = true;
            IsIndicatorDisclaimer = true;
            IsTradingSystemDisclaimerRequired = true;
            IsOneClickTradeMode = false;
            UseTradingSystemAlertsWindow = false;
            MaxEnvironmentBackupsCount = DefaultMaxEnvironmentBackupsCount;
            PriceUpdateFrequency = PriceUpdateFrequency.UpdateOncePerMinute;
            OneLineFxPricing = null;
        }

        /// <exclude />
        protected override void RestoreState(PropertiesState document)
        {
            // Defaults to false, so a loaded document that lacks the key is treated as not
            // initial; only SetDefaultState sets this to true.
            document.GetBool(value => Initialy = value, InitialyKey, false);
            document.GetEnum<RateFormats>(value => RateFormat = value, RateFormatKey);
            // The local zone id is the default when no id was stored; SetTimeZone then resolves it
            // through the time service.
            document.GetString(SetTimeZone, TimeZoneIdKey, TimeZoneInfo.Local.Id);
            document.GetInt(value => MaxBarsCount = value, MaxBarsCountKey, DefaultMaxBarsCount);
            document.GetBool(value => IsNotificationsEnabled = value, IsNotificationsEnabledKey, true);
            document.GetObj(value => Sounds = value, SoundsKey, new SoundPropertyModel());
            document.GetObj(value => Workspaces = value, WorkspacesKey, new DesktopWorkspacesSettings());
            // Older documents may store the market settings under the root name
            // MarketPropertyInfo; the text is renamed to TerminalMarketPropertyInfo before
            // deserializing. A string already containing the new name is left untouched, which
            // keeps the replace from turning it into TerminalTerminalMarketPropertyInfo.
            document.SafeExtract(value =>
            {
                MarketSettings = value;
                // Colors come from the branded app configuration rather than the stored XML, so
                // they are reapplied after every restore, whatever the saved document held.
                MarketSettings.Colors = _appInfoProvider.Configuration.Colors;
            }, MarketSettingsKey, o => XmlSerialaizerHelper.ToObject<TerminalMarketPropertyInfo>(o.Contains("TerminalMarketPropertyInfo") ? o : o.Replace("MarketPropertyInfo", "TerminalMarketPropertyInfo")), new TerminalMarketPropertyInfo
            {
                Colors = _appInfoProvider.Configuration.Colors
            });
            // A new default dictionary is built per restore so a missing key does not reuse arrays
            // that may already be held and edited.
            document.GetObj(value => TradeAmounts = value, TradeAmountsKey, GetTradeAmounts());
            document.GetBool(value => IsOcoDisclaimer = value, IsOcoDisclaimerKey, true);
            document.GetBool(value => IsIndicatorDisclaimer = value, IsIndicatorDisclaimerKey, true);
            document.GetBool(value => IsOneClickTradeMode = value, IsOneClickTradeModeKey, false);
            document.GetInt(value => MaxEnvironmentBackupsCount = value, MaxEnvironmentBackupsCountKey, DefaultMaxEnvironmentBackupsCount);
            document.GetBool(value => IsExpandedMarginCalculator = value, IsExpandedMarginCalculatorKey, false);
            document.GetBool(value => IsExpandedStopLimitCollection = value, IsExpandedStopLimitCollectionKey, false);
            document.GetEnum<PriceUpdateFrequency>(value => PriceUpdateFrequency = value, PriceUpdateFrequencyKey);
            document.GetBool(value => UseTradingSystemAlertsWindow = value, UseTradingSystemAlertsWindowKey, false);
            document.GetBool(value => IsTradingSystemDisclaimerRequired = value, IsTradingSystemDisclaimerRequiredKey, true);
            // When the key is missing the value restores as true rather than null, so a
            // server-supplied OneLineFxPricing is only taken when the stored document carried no
            // choice and the property stayed null.
            document.GetBool(value => OneLineFxPricing = value, OneLineFxPricingKey, true);
        }

        /// <exclude />
        protected override void GetState(PropertiesState document)
        {
            // Saving clears the initial flag before writing it, so every persisted document
            // records false and a later restore never reports the first-run state.
            Initialy = false;
            document.AddElement(InitialyKey, Initialy);
            // Enums are stored as their integer values; renumbering RateFormats or
            // PriceUpdateFrequency changes how existing documents restore.
            document.AddElement(RateFormatKey, (int) RateFormat);
            document.AddElement(TimeZoneIdKey, TimeZone.Id);
            document.AddElement(MaxBarsCountKey, MaxBarsCount);
            document.AddElement(IsNotificationsEnabledKey, IsNotificationsEnabled);
            // Complex settings are stored as serialized XML wrapped in an element named by their
            // key, which is the form RestoreState reads back.
            document.AddElement(new System.Xml.Linq.XElement(SoundsKey, XmlSerialaizerHelper.ToXml(Sounds)));
            document.AddElement(new System.Xml.Linq.XElement(WorkspacesKey, XmlSerialaizerHelper.ToXml(Workspaces)));
            document.AddElement(new System.Xml.Linq.XElement(MarketSettingsKey, XmlSerialaizerHelper.ToXml(MarketSettings)));
            document.AddElement(new System.Xml.Linq.XElement(TradeAmountsKey, XmlSerialaizerHelper.ToXml(TradeAmounts)));
            document.AddElement(IsIndicatorDisclaimerKey, IsIndicatorDisclaimer);
            document.AddElement(IsOcoDisclaimerKey, IsOcoDisclaimer);
            document.AddElement(IsOneClickTradeModeKey, IsOneClickTradeMode);
            document.AddElement(MaxEnvironmentBackupsCountKey, MaxEnvironmentBackupsCount);
            document.AddElement(IsExpandedMarginCalculatorKey, IsExpandedMarginCalculator);
            document.AddElement(IsExpandedStopLimitCollectionKey, IsExpandedStopLimitCollection);
            document.AddElement(PriceUpdateFrequencyKey, (int) PriceUpdateFrequency);
            document.AddElement(UseTradingSystemAlertsWindowKey, UseTradingSystemAlertsWindow);
            document.AddElement(IsTradingSystemDisclaimerRequiredKey, IsTradingSystemDisclaimerRequired);
            // A null value is written when no choice exists; on restore that yields the default of
            // true.
            document.AddElement(OneLineFxPricingKey, OneLineFxPricing);
        }

        /// <summary>
        /// A null settings object is ignored.
        /// </summary>
        private void OnServerSettingsChanged(IServerSettings settings)
        {
            if (settings != null)
            {
                // A user's or restored choice wins: the server value fills in only while
                // OneLineFxPricing is still null, which SetDefaultState leaves it as.
                if (!OneLineFxPricing.HasValue)
                {
                    OneLineFxPricing = settings.OneLineFxPricing;
                }
            }
        }

        private void SetTimeZone(string id)
        {
            // An unknown or unresolvable id falls back to the service's local zone, so TimeZone is
            // never left null after a restore.
            TimeZone = _timeService.GetTimeZone(id) ?? _timeService.Local;
        }
        #endregion
    }
}
