/*
 * Holds the terminal-wide settings and moves them between defaults, an XML properties document and
 * the server settings. The constructor builds the trade amount table and the child models, applies
 * defaults and then subscribes to server settings changes. RestoreState reads each element by key
 * with a per-key fallback, and GetState writes them back, serialising the nested models to XML.
 * When server settings arrive, OnServerSettingsChanged fills values that are still unset, clamps
 * the bar count to the server maximum and publishes GlobalSettingsChangedEvent if IsDirty is set.
 * Edits go through the properties dialog and are saved through the property registry only on
 * confirmation.
 */
using System;
using System.Xml.Linq;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.Services.Time;
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;
using Action = System.Action;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public sealed class GlobalSettingsPropertyViewModel : EditablePropertyViewModelBase<GlobalSettingsPropertyAdapterViewModel>
    {
        #region Constants

        /// <summary>
        /// Fallback for MaxBarsCount when a restored document has no element for it; values above
        /// the server maximum are clamped later in OnServerSettingsChanged.
        /// </summary>
        private const int DefaultMaxBarsCount = 500;
        /// <summary>
        /// Used both as the default and as the restore fallback for MaxEnvironmentBackupsCount;
        /// being internal, it is visible to the rest of the assembly.
        /// </summary>
        internal const int DefaultMaxEnvironmentBackupsCount = 10;

        /// <summary>
        /// These keys name the XML elements written by GetState and read by RestoreState. Changing
        /// a key's value means existing documents no longer contain that element, so the restore
        /// fallback is used instead. The value of InitiallyKey must stay exactly as it is for the
        /// same reason.
        /// </summary>
        private const string InitiallyKey = "Initialy";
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
        private const string IsOcoTradingEnabledKey = "IsOcoTradingEnabled";
        private const string IsOcoEditOnChartEnabledKey = "IsOcoEditOnChartEnabled";
        private const string IsOcoCancelOrdersEnabledKey = "IsOcoCancelOrdersEnabled";
        private const string MaxEnvironmentBackupsCountKey = "MaxEnvironmentBackupsCount";
        private const string IsExpandedMarginCalculatorKey = "IsExpandedMarginCalculator";
        private const string IsExpandedStopLimitCollectionKey = "IsExpandedStopLimitCollection";
        private const string PriceUpdateFrequencyKey = "PriceUpdateFrequency";
        private const string UseTradingSystemAlertsWindowKey = "UseTradingSystemAlertsWindow";
        private const string IsTradingSystemDisclaimerRequiredKey = "IsTradingSystemDisclaimerRequired";
        private const string OneLineFxPricingKey = "OneLineFxPricing";
        
        #endregion

        #region Fields

        private readonly ITimeService _timeService;
        /// <summary>
        /// A factory rather than an instance: PropertyRegistry calls it on every access, so the
        /// registry is resolved only when OnEditExecuted saves.
        /// </summary>
        private readonly Func<IPropertyRegistry> _getPropertyRegistry;
        private readonly IBrandedApplication _application;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;

        #endregion

        #region Properties

        private IPropertyRegistry PropertyRegistry => _getPropertyRegistry();

        /// <summary>
        /// Null until a default is known: SetDefaultState takes it from the session's server
        /// settings, which may not exist yet, and OnServerSettingsChanged fills it later.
        /// </summary>
        private int? _maxBarsCount;

        /// <summary>
        /// True after defaults are applied; GetState clears it before writing, so every saved
        /// document stores false.
        /// </summary>
        public bool Initially { get; internal set; }
        public bool IsOneClickTradeMode { get; set; }
        public bool IsOcoTradingEnabled { get; set; } 
        public bool IsOcoEditOnChartEnabled { get; set; }
        public bool IsOcoCancelOrdersEnabled { get; set; }

        public RateFormats RateFormat { get; set; }
        public TimeZoneInfo TimeZone { get; set; }
        
        public int? MaxBarsCount
        {
            get { return _maxBarsCount; }
            set { Set(ref _maxBarsCount, value, MaxBarsCountKey); }
        }

        public bool IsNotificationsEnabled { get; set; }

        public SoundPropertyModel Sounds { get; set; }
        public TerminalMarketPropertyInfo MarketSettings { get; set; }

        public DesktopWorkspacesSettings Workspaces { get; set; }

        /// <summary>
        /// Maps each underlying type to an eight-entry array of amounts; GetDefaultTradeAmounts
        /// gives the starting values and SetTradeAmounts merges restored entries.
        /// </summary>
        public SerializableDictionary<MarketUnderlyingType, decimal[]> TradeAmounts { get; set; }

        public bool IsOcoDisclaimer { get; set; }
        public bool IsIndicatorDisclaimer { get; set; }
        public bool IsTradingSystemDisclaimerRequired { get; set; }

        public bool UseTradingSystemAlertsWindow { get; set; }

        public int MaxEnvironmentBackupsCount { get; set; }

        public bool IsExpandedMarginCalculator { get; set; }
        public bool IsExpandedStopLimitCollection { get; set; }

        public PriceUpdateFrequency PriceUpdateFrequency { get; set; }

        /// <summary>
        /// Three-state: null means no value chosen yet, which lets OnServerSettingsChanged supply
        /// the server's value.
        /// </summary>
        private bool? _oneLineFxPricing;

        public bool? OneLineFxPricing
        {
            get { return _oneLineFxPricing; }
            set { Set(ref _oneLineFxPricing, value, OneLineFxPricingKey); }
        }
        #endregion

        #region Construction

        public GlobalSettingsPropertyViewModel(
            IInteractionService interactionService,
            ITimeService timeService,
            Func<IPropertyRegistry> getPropertyRegistry, 
            IBrandedApplication application,
            IEventAggregator eventAggregator,
            ISession session)
            : base(interactionService)
        {
            // Fields are assigned first because CreateChildModels reads _application and
            // SetDefaultState reads _session and _application.
            _timeService = timeService;
            _getPropertyRegistry = getPropertyRegistry;
            _application = application;
            _eventAggregator = eventAggregator;
            _session = session;
            TradeAmounts = GetDefaultTradeAmounts();

            // Child models must exist before SetDefaultState, which calls SetDefaultState on
            // Sounds, MarketSettings and Workspaces.
            CreateChildModels();

            SetDefaultState();

            // Subscribed last, after defaults are in place, so the handler works on a fully built
            // instance.
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
        }

        #endregion

        #region Methods

        protected override void OnEditExecuted()
        {
            // ShowPropertiesDialog returns a nullable bool; only true saves, while false or null
            // leave the registry untouched.
            if (InteractionService.ShowPropertiesDialog<GlobalSettingsPropertyAdapterViewModel>() == true)
            {
                PropertyRegistry.SaveGlobalSettings();
            }
        }
        private void CreateChildModels()
        {
            Sounds = new SoundPropertyModel();
            Workspaces = new DesktopWorkspacesSettings();
            // Starts with the application's default colours; RestoreState may later replace them
            // with the Forex JP set.
            MarketSettings = new TerminalMarketPropertyInfo()
            {
                Colors = _application.Configuration.Colors
            };
        }

        public override void SetDefaultState()
        {
            base.SetDefaultState();

            Initially = true;
            Sounds.SetDefaultState();
            TimeZone = TimeZoneInfo.Local;
            // Null when server settings have not arrived; OnServerSettingsChanged then supplies
            // the server default.
            MaxBarsCount = _session.ServerSettings?.MaxBarsCountDefaultValue;
            IsNotificationsEnabled = true;
            MarketSettings.SetDefaultState();
            Workspaces.SetDefaultState();
            IsOcoDisclaimer = true;
            IsIndicatorDisclaimer = true;
            IsTradingSystemDisclaimerRequired = true;

            IsOneClickTradeMode = false;
            IsOcoTradingEnabled = true;
            IsOcoEditOnChartEnabled = true;
            IsOcoCancelOrdersEnabled = true;

            UseTradingSystemAlertsWindow = false;
            MaxEnvironmentBackupsCount = DefaultMaxEnvironmentBackupsCount;

            // Forex-branded configurations default to real-time price updates, all others to
            // half-second updates.
            PriceUpdateFrequency = _application.Configuration.IsForexBrand ? PriceUpdateFrequency.RealTime : PriceUpdateFrequency.HalfSecond;
            // Reset to null so that the next server settings change sets it from the server's
            // OneLineFxPricing.
            OneLineFxPricing = null;
        }

        protected override void RestoreState(PropertiesState document)
        {
            // ServerSettings may not be known yet, as in SetDefaultState; the default colours are used then.
            var useForexJpColors = _session.ServerSettings?.IsForexJp == true;
            var defaultColors = _application.Configuration.Colors;
            var forexJpColors = _application.Configuration.ForexJpColors;
            // Used only as the fallback when the document has no MarketSettings element; the
            // colours come from the configuration either way.
            var defaultMarketSettings = new TerminalMarketPropertyInfo()
            {
                Colors = useForexJpColors ?  forexJpColors : defaultColors
            };

            document.GetBool(value => { Initially = value; }, InitiallyKey, false);
            document.GetEnum<RateFormats>(value => { RateFormat = value; }, RateFormatKey);
            // A missing element falls back to the local zone id, and SetTimeZone falls back again
            // to the time service's local zone when no zone is found for the id.
            document.GetString(SetTimeZone, TimeZoneIdKey, TimeZoneInfo.Local.Id);
            // A document without this element yields 500 rather than the server default. Because
            // the value is then set, OnServerSettingsChanged does not overwrite it and only clamps
            // it.
            document.GetInt(value => { MaxBarsCount = value; }, MaxBarsCountKey, DefaultMaxBarsCount);
            document.GetBool(value => { IsNotificationsEnabled = value; }, IsNotificationsEnabledKey, true);
            document.GetObj<SoundPropertyModel>(value => { Sounds = value; }, SoundsKey, new SoundPropertyModel());
            document.GetObj<DesktopWorkspacesSettings>(value => { Workspaces = value; }, WorkspacesKey, new DesktopWorkspacesSettings());

            // Colours are never taken from the document: after deserialisation they are replaced
            // by the Forex JP or default colour set chosen above.
            document.GetObj<TerminalMarketPropertyInfo>(value =>
                {
                    MarketSettings = value;
                    MarketSettings.Colors = useForexJpColors ? forexJpColors : defaultColors;
                }, 
                MarketSettingsKey, 
                defaultMarketSettings);

            // The fallback is a fresh default table, and SetTradeAmounts merges entries into the
            // existing table rather than replacing it.
            document.GetObj(SetTradeAmounts, TradeAmountsKey, GetDefaultTradeAmounts());
            document.GetBool(value => { IsOcoDisclaimer = value; }, IsOcoDisclaimerKey, true);
            document.GetBool(value => { IsIndicatorDisclaimer = value; }, IsIndicatorDisclaimerKey, true);
            document.GetBool(value => { IsOneClickTradeMode = value; }, IsOneClickTradeModeKey, false);
            document.GetBool(value => { IsOcoTradingEnabled = value; }, IsOcoTradingEnabledKey, true);
            document.GetBool(value => { IsOcoEditOnChartEnabled = value; }, IsOcoEditOnChartEnabledKey, true);
            document.GetBool(value => { IsOcoCancelOrdersEnabled = value; }, IsOcoCancelOrdersEnabledKey, true);

            document.GetInt(value => { MaxEnvironmentBackupsCount = value; }, MaxEnvironmentBackupsCountKey, DefaultMaxEnvironmentBackupsCount);
            document.GetBool(value => { IsExpandedMarginCalculator = value; }, IsExpandedMarginCalculatorKey, false);
            document.GetBool(value => { IsExpandedStopLimitCollection = value; }, IsExpandedStopLimitCollectionKey, false);
            document.GetEnum<PriceUpdateFrequency>(value => { PriceUpdateFrequency = value; }, PriceUpdateFrequencyKey);

            document.GetBool(value => { UseTradingSystemAlertsWindow = value; }, UseTradingSystemAlertsWindowKey, false);
            document.GetBool(value => { IsTradingSystemDisclaimerRequired = value; }, IsTradingSystemDisclaimerRequiredKey, true);

            // Fallback true: a document without this element leaves OneLineFxPricing set, so the
            // server's value is no longer applied to it.
            document.GetBool(value => { OneLineFxPricing = value; }, OneLineFxPricingKey, true);
        }

        protected override void GetState(PropertiesState document)
        {
            // Cleared before writing, so both the saved document and this instance hold false
            // after any save.
            Initially = false;
            document.AddElement(InitiallyKey, Initially);
            document.AddElement(RateFormatKey, (int)RateFormat);
            document.AddElement(TimeZoneIdKey, TimeZone.Id);
            document.AddElement(MaxBarsCountKey, MaxBarsCount);
            document.AddElement(IsNotificationsEnabledKey, IsNotificationsEnabled);
            // Nested models are serialised with XmlSerialaizerHelper and wrapped in an element
            // named by their key; RestoreState reads them back with GetObj.
            document.AddElement(new XElement(SoundsKey, XmlSerialaizerHelper.ToXml(Sounds)));
            document.AddElement(new XElement(WorkspacesKey, XmlSerialaizerHelper.ToXml(Workspaces)));
            document.AddElement(new XElement(MarketSettingsKey, XmlSerialaizerHelper.ToXml(MarketSettings)));
            document.AddElement(new XElement(TradeAmountsKey, XmlSerialaizerHelper.ToXml(TradeAmounts)));
            document.AddElement(IsIndicatorDisclaimerKey, IsIndicatorDisclaimer);
            document.AddElement(IsOcoDisclaimerKey, IsOcoDisclaimer);
            document.AddElement(IsOneClickTradeModeKey, IsOneClickTradeMode);
            document.AddElement(IsOcoTradingEnabledKey, IsOcoTradingEnabled);
            document.AddElement(IsOcoEditOnChartEnabledKey, IsOcoEditOnChartEnabled);
            document.AddElement(IsOcoCancelOrdersEnabledKey, IsOcoCancelOrdersEnabled);
            document.AddElement(MaxEnvironmentBackupsCountKey, MaxEnvironmentBackupsCount);
            document.AddElement(IsExpandedMarginCalculatorKey, IsExpandedMarginCalculator);
            document.AddElement(IsExpandedStopLimitCollectionKey, IsExpandedStopLimitCollection);
            document.AddElement(PriceUpdateFrequencyKey, (int)PriceUpdateFrequency);
            document.AddElement(UseTradingSystemAlertsWindowKey, UseTradingSystemAlertsWindow);
            document.AddElement(IsTradingSystemDisclaimerRequiredKey, IsTradingSystemDisclaimerRequired);
            document.AddElement(OneLineFxPricingKey, OneLineFxPricing);
        }

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            // A null payload is ignored, leaving every value as it is.
            if (settings == null) return;

            // Tracking is enabled and reset just before the adjustments and disabled after the
            // IsDirty check, bracketing the changes this handler makes.
            TrackIsDirty = true;
            ResetDirty();

            // Only unset values take the server's value; a value that was restored or chosen
            // earlier is kept.
            if (!OneLineFxPricing.HasValue)
            {
                OneLineFxPricing = settings.OneLineFxPricing;
            }

            if (!MaxBarsCount.HasValue)
            {
                MaxBarsCount = settings.MaxBarsCountDefaultValue;
            }

            // Clamps to the server maximum: a restored 500 with a maximum of 300 becomes 300. A
            // null MaxBarsCount makes the comparison false and is left alone.
            if (MaxBarsCount > settings.MaxBarsCountMaxValue)
            {
                MaxBarsCount = settings.MaxBarsCountMaxValue;
            }

            // Listeners are notified, with a null payload, only when IsDirty reports a change.
            if (IsDirty)
            {
                _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Publish(null);
            }

            TrackIsDirty = false;
        }

        private static SerializableDictionary<MarketUnderlyingType, decimal[]> GetDefaultTradeAmounts()
        {
            var tradeAmounts = new SerializableDictionary<MarketUnderlyingType, decimal[]>();

            // Every value of MarketUnderlyingType gets its own new array: four preset amounts
            // followed by four zero entries.
            foreach (var value in EnumHelper.GetValues<MarketUnderlyingType>())
            {
                tradeAmounts.Add(value,
                    new decimal[]
                    {
                        5000, 10000, 15000, 100000, 0, 0, 0, 0
                    });
            }

            return tradeAmounts;
        }

        private void SetTradeAmounts(SerializableDictionary<MarketUnderlyingType, decimal[]> value)
        {
            // Merges rather than replaces: keys present in the value overwrite the current entry,
            // and absent keys keep theirs. For example, a document holding one type leaves every
            // other type at its default amounts.
            foreach (var item in value)
            {
                TradeAmounts[item.Key] = item.Value;
            }
        }

        private void SetTimeZone(string id)
        {
            // When GetTimeZone returns null the time service's local zone is used, so TimeZone is
            // not left null by this path.
            TimeZone = _timeService.GetTimeZone(id) ?? _timeService.Local;
        }

        #endregion
    }
}
