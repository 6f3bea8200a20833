/*
 * Builds a set of typed platform settings from a flat array of string name/value pairs. The pairs
 * constructor reads one key at a time through lookup helpers on the pair array, parses the text,
 * and substitutes a fallback with ?? when a lookup yields null. Several values are derived from
 * ones assigned earlier, so the order of assignments matters. Private static helpers turn JSON,
 * comma-separated lists, enum names and the "SG" marker into typed values. Keys, joined with
 * Urls.Keys by GetAllKeys, lists the setting names to request. After construction only
 * AllowTradingSystems and GoogleAnalyticsEnabled have setters, and IsAutoTradingEnabled combines
 * the former with a stored flag.
 */
namespace SolnoTix.Services.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.Core;
    using IxneDor.DateTimeManagement;
    using IxneDor.Helpers;
    using IxneDor.Logging;
    using GALVENO.Services.Logging;
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Services.DataObjects.Extensions;
    using EconomicCalendar;
    using Newtonsoft.Json;

    public class ServerSettings : IServerSettings
    {
        /// <summary>
        /// Created only by the pairs constructor and used there once, to decide
        /// IsEconomicCalendarEnabled; the parameterless constructor leaves it null.
        /// </summary>
        private IEconomicCalendarValidator _economicCalendarValidator;

        #region keys

        /// <summary>
        /// Names of every setting this class reads directly; Urls.Keys supplies the URL ones. The
        /// constants below are compile-time values, so referring to them before their declarations
        /// is fine. A setting added to the constructor but not listed here is not returned by
        /// GetAllKeys or GetAllKeysExceptOf.
        /// </summary>
        internal static readonly string[] Keys = new[]
        {
            AtProDefaultWorkspaceKey,
            AllowMiniSearchInChartKey,
            PlatformBannersKey,
            DefaultTradeAmountKey,
            PopularMarketTagKey,
            CalcPnlNonIfxKey,
            MultipleAccountsKey,
            MarketSearchShowFilterOptionsKey,
            MarketSearchShowFilterSpreadKey,
            MarketSearchShowFilterCfdKey,
            MarketSearchShowOptionFilters,
            AllowNewsPanelKey,
            BackTestAllowedKey,
            AllowTradingSystemsKey,
            AllowAopKey,
            AllowHedgeKey,
            IsMt4UserKey,
            ShowMarginKey,
            NewsRegionKey,
            AllowTrailingStopKey,
            ExpandAopKey,
            ShowPriceAlertsKey,
            EmailPriceAlertsKey,
            NewsRefreshPeriodKey,
            NewsManualRefreshKey,
            LogOutPositionCountKey,
            LogOutCfoKey,
            OneLineFxPricingKey,
            GettingStartedForexKey,
            DemoAccountExpiryDaysKey,
            DemoAccountExpiryButtonTextKey,
            DemoAccountExpiryTitleKey,
            DemoAccountExpiryMessageKey,
            DemoAccountExpiryButtonLaterKey,
            DemoAccountExpiryApplyKey,
            ChartDefaultBarsKey,
            ChartMaxBarsKey,
            GoogleAnalyticsEnabledKey,
            AutoTradingEnabledKey,
            ChartDefaultPriceKey,
            ConversionRateRefreshTimeKey,
            EnableConversionKey,
            IsPriipsUserKey,
            CryptoMarketTagKey,
            AllMarketsRequestKey,
            HideAtProShortcutKey,
            CostOfTradeSpreadCostKey,
            CostOfTradeCommissionsKey,
            ShowPipPnlKey,
            ShowPlatformPiiMessageKey,
            ThomsonCalleriaInsiderKey,
            EconomicCalendarKey,
            IsNfaTargetCloseKey,
            ForexJpKey,
            KoMarginSimulationKey,
            PerformanceAnalyticKey,
            RemovedChartsKey,
            CustomerServicePhoneKey,
            ShowKOtextKey,
            ReplaceChartsKey,
            PriceToleranceOnDTKey
        };

        private const string PlatformBannersKey = "PlatformBanners";
        private const string PopularMarketTagKey = "popular_markettag";
        internal const string ShowPriceAlertsKey = "Show_Price_Alerts";
        private const string AtProDefaultWorkspaceKey = "ATPro_default_workspace";
        private const string MultipleAccountsKey = "multipleAccounts";
        private const string DefaultTradeAmountKey = "DefaultTradeSizeandAmount";

        internal const string BackTestAllowedKey = "BackTestAllowed";

        internal const string AllowNewsPanelKey = "allowNewsPanel";
        internal const string AllowTradingSystemsKey = "TradingSystemsEnabled";
        private const string AllowMiniSearchInChartKey = "AllowMiniSearchInChart";
        private const string CalcPnlNonIfxKey = "CalcPnL_NonIFX";
        private const string MarketSearchShowOptionFilters = "marketSearch_showFilterOptions";
        internal const string MarketSearchShowFilterSpreadKey = "popular_markettag_spreadfilter";
        internal const string MarketSearchShowFilterCfdKey = "popular_markettag_cfdfilter";
        internal const string MarketSearchShowFilterOptionsKey = "popular_markettag_optionsfilter";
        private const string AllowAopKey = "allowAOP";
        private const string AllowHedgeKey = "Allow_Hedge";
        internal const string IsMt4UserKey = "AccountSetting_IsMT4";
        internal const string ShowMarginKey = "Show_Margin";
        private const string NewsRegionKey = "NewsRegion";
        internal const string AllowTrailingStopKey = "Allow_Trailing_Stop";
        internal const string ExpandAopKey = "expandAOP";
        internal const string EmailPriceAlertsKey = "Email_Price_Alerts";
        private const string NewsRefreshPeriodKey = "NewsRefreshPeriod";
        internal const string NewsManualRefreshKey = "News_ManualRefresh";
        internal const string LogOutPositionCountKey = "LogOutPositionCount";
        internal const string LogOutCfoKey = "LogOutCFO";
        internal const string OneLineFxPricingKey = "FX_Pricing_on_OneLine";
        internal const string GettingStartedForexKey = "ATPro_GettingStarted_Forex";
        private const string DemoAccountExpiryDaysKey = "DemoAccountExpiryDays";
        private const string DemoAccountExpiryTitleKey = "DemoAccountExpiryTitle";
        private const string DemoAccountExpiryMessageKey = "DemoAccountExpiryMessage";
        private const string DemoAccountExpiryButtonTextKey = "DemoAccountExpiryButtonText";
        private const string DemoAccountExpiryButtonLaterKey = "DemoAccountExpiryButtonLater";
        private const string DemoAccountExpiryApplyKey = "DemoAccountExpiryApply";
        private const string ChartDefaultBarsKey = "Pro_Chart_Default_Bars";
        private const string ChartMaxBarsKey = "Pro_Chart_Max_Bars";
        internal const string GoogleAnalyticsEnabledKey = "ENABLE_GA_ATP";
        internal const string AutoTradingEnabledKey = "AutoTradingEnabled";
        internal const string ChartDefaultPriceKey = "ChartDefaultPrice";
        private const string ConversionRateRefreshTimeKey = "FXConversionRateRefreshTime";
        internal const string EnableConversionKey = "EnableFXRateConversion";
        private const string IsPriipsUserKey = "isPRIIPsUser";
        private const string CryptoMarketTagKey = "crypto_markettag";
        internal const string AllMarketsRequestKey = "allmarketsrequest";
        internal const string HideAtProShortcutKey = "HideATProShortcut";
        internal const string CostOfTradeSpreadCostKey = "CostOfTrade_SpreadCost";
        internal const string CostOfTradeCommissionsKey = "CostOfTrade_Commissions";
        internal const string ShowPipPnlKey = "ShowPipPL";
        internal const string ShowPlatformPiiMessageKey = "PlatformPIIMessage";
        private const string ThomsonCalleriaInsiderKey = "TRInsider";
        private const string EconomicCalendarKey = "EconomicCalendar_Link";
        private const string IsNfaTargetCloseKey = "NfaTargetClose";
        private const string ForexJpKey = "ForexJP";
        private const string KoMarginSimulationKey = "KOMarginSimulation";

        private const string PerformanceAnalyticKey = "PerformanceAnalytics";
        private const string RemovedChartsKey = "RemovedCharts";
        private const string CustomerServicePhoneKey = "contactus_customerservicesphone";
        private const string ShowKOtextKey = "ShowKOtext";

        private const string ReplaceChartsKey = "ReplacedCharts";
        
        private const string PriceToleranceOnDTKey = "PriceToleranceOnDT";


        /// <summary>
        /// Passed as the fallback for the default bar count; the constructor later caps that count
        /// at MaxBarsCountMaxValue.
        /// </summary>
        public static readonly int DefaultBarsCountValue = 500;
        /// <summary>
        /// Used both when ChartDefaultPriceKey yields no value and when its text matches no
        /// PriceType name.
        /// </summary>
        public static readonly PriceType DefaultChartPriceType = PriceType.Bid;

        /// <summary>
        /// Enum values are cached once, so GetPriceType can scan them on each call without another
        /// lookup.
        /// </summary>
        private static readonly PriceType[] PriceTypes = EnumHelper.GetValuesArray<PriceType>();

        /// <summary>
        /// Not exposed as a property; it only matters through IsAutoTradingEnabled, where it
        /// decides whether system adapters may auto-trade.
        /// </summary>
        private readonly bool _isAutoTradingEnabled;

        #endregion

        #region Properties

        public bool ShowBanners { get; }
        public bool ShowPriceAlerts { get; }
        public string ATProDefaultWorkspace { get; }
        public int? PopularMarketTagId { get; }
        public TimeSpan ConversionRateRefreshInterval { get; }
        public bool EnableConversion { get; }
        public bool AllowNewsPanel { get; }
        /// <summary>
        /// Because this has a setter, changing it after construction changes what
        /// IsAutoTradingEnabled returns.
        /// </summary>
        public bool AllowTradingSystems { get; set; }
        public bool MultipleAccounts { get; }
        public MarketSearchOptions MarketSearch { get; }
        public bool AllowMiniSearchInChart { get; }
        public decimal[] DefaultAmounts { get; }
        public bool AccountSettingIsFifo { get; }
        public bool CalcPnlNonIfx { get; }
        public Urls Urls { get; }
        public bool BackTestAllowed { get; }
        public bool IsMarketInfoVisible { get; }
        public bool IsMT4User { get; }
        public bool IsPRIIPsUser { get; }
        public bool ShowMargin { get; }
        public bool IsEconomicCalendarEnabled { get; }
        public string NewsRegion { get; }
        public bool AllowTrailingStop { get; }
        public bool ExpandAop { get; }
        public bool ShowPriceAlertsEmail { get; }
        public int NewsRefreshPeriod { get; }
        public bool NewsManualRefresh { get; }
        public bool LogOutPositionCount { get; }
        public bool LogOutCfo { get; }
        public bool OneLineFxPricing { get; }
        public string DemoAccountExpiryButtonLater { get; }
        public bool GettingStartedForex { get; }
        public string DemoAccountExpiryApply { get; }
        public string DemoAccountExpiryMessage { get; }
        public string DemoAccountExpiryButtonText { get; }
        public string DemoAccountExpiryTitle { get; }
        public int DemoAccountExpiryDays { get; }
        public int MaxBarsCountMaxValue { get; }
        public int MaxBarsCountDefaultValue { get; }
        public bool AllMarketsRequest { get; }
        public int? CryptoMarketTagId { get; }
        public bool GoogleAnalyticsEnabled { get; set; }

        /// <summary>
        /// Trading systems must be allowed at all; after that, a non-system adapter is always
        /// accepted, while a system adapter also needs the stored auto-trading flag. Example: with
        /// AllowTradingSystems true and the flag false, an adapter with IsSystem true gets false
        /// and one with IsSystem false gets true.
        /// </summary>
        public bool IsAutoTradingEnabled(IAlgorithmAdapter adapter)
        {
            return AllowTradingSystems && (_isAutoTradingEnabled || !adapter.IsSystem);
        }

        public PriceType ChartDefaultPrice { get; }
        public bool ShowAtProShortcut { get; }

        public bool IsCommissionsCostOfTradeVisible { get; }
        public bool IsSpreadCostOfTradeVisible { get; }
        public bool IsPipPointPnlVisible { get; }
        public bool ShowPlatformPiiMessage { get; }
        public bool ShowCalleriaInsider { get; }
        public bool AllowHedge { get; }
        public EconomicCalendarKvp EconomicCalendar { get; }
        public bool IsNfaTargetClose { get; }
        public bool IsForexJp { get; }
        public bool IsKoMarginSimulation { get; }
        public bool IsSgKoMarginSimulation { get; }
        public PerformanceAnalyticsOptions PerformanceAnalytic { get; }
        public int[] ChartsToRemoveByIds { get; }
        public string CustomerServicePhone { get; }
        public bool ShowKOLots { get; }
        public Dictionary<int, int> ChartsToReplace { get; }
        public bool ShowPriceToleranceOnDealTicket { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every other member at its type default, which differs from the pairs
        /// constructor's fallbacks. AllowTradingSystems, NewsManualRefresh and ShowAtProShortcut
        /// are false here but default to true there, ChartDefaultPrice is never assigned, and no
        /// validator is created.
        /// </summary>
        public ServerSettings()
        {
            MarketSearch = new MarketSearchOptions();
            Urls = new Urls();
        }

        /// <summary>
        /// Supplies a NullLogger so callers without a logger go through the same parsing path; the
        /// logger is only handed on to Urls.
        /// </summary>
        public ServerSettings(INameValuePair<string>[] pairs)
            : this(pairs, new NullLogger())
        {
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public ServerSettings(INameValuePair<string>[] pairs, ILogger logger)
        {
            _economicCalendarValidator = new EconomicCalendarValidator();

            // Fallbacks apply when a filter key yields no value: options and option filters are
            // shown, while CFD and spread are hidden. Values go through bool.Parse, which accepts
            // "true" or "false" in any letter case.
            var marketSearchOptions = new MarketSearchOptions();
            {
                marketSearchOptions.ShowOptions = pairs.GetValue(MarketSearchShowFilterOptionsKey, bool.Parse) ?? true;
                marketSearchOptions.ShowCfd = pairs.GetValue(MarketSearchShowFilterCfdKey, bool.Parse) ?? false;
                marketSearchOptions.ShowSpread = pairs.GetValue(MarketSearchShowFilterSpreadKey, bool.Parse) ?? false;
                marketSearchOptions.ShowOptionFilters = pairs.GetValue(MarketSearchShowOptionFilters, bool.Parse) ?? true;
            }
            MarketSearch = marketSearchOptions;
            Urls = new Urls(pairs, logger);
            // Must follow the Urls assignment, because market info counts as visible only when
            // Urls produced a non-empty MarketUrlPattern.
            IsMarketInfoVisible = !String.IsNullOrEmpty(Urls.MarketUrlPattern);

            ShowBanners = pairs.GetBool(PlatformBannersKey) ?? false;
            AllowTradingSystems = pairs.GetBool(AllowTradingSystemsKey) ?? true;
            AllowNewsPanel = pairs.GetBool(AllowNewsPanelKey) ?? false;
            AllowHedge = pairs.GetBool(AllowHedgeKey) ?? false;
            // FIFO is derived, not read: it needs allowAOP and AllowHedge both true, so AllowHedge
            // has to be assigned on the line above first. Example: allowAOP "true" with
            // Allow_Hedge yielding null gives false.
            AccountSettingIsFifo = (pairs.GetValue(AllowAopKey, bool.Parse) ?? false) && AllowHedge;
            CalcPnlNonIfx = pairs.GetValue(CalcPnlNonIfxKey, bool.Parse) ?? false;
            AllowMiniSearchInChart = pairs.GetValue(AllowMiniSearchInChartKey, bool.Parse) ?? false;
            MultipleAccounts = pairs.GetValue(MultipleAccountsKey, bool.Parse) ?? false;
            // There is no fallback, so this stays null when the lookup yields no value;
            // CryptoMarketTagId below behaves the same way.
            PopularMarketTagId = pairs.GetValue(PopularMarketTagKey, int.Parse);
            // Each configured amount is parsed with decimal.Parse, and no fallback array is
            // applied here.
            DefaultAmounts = pairs.GetArray(DefaultTradeAmountKey, decimal.Parse);
            BackTestAllowed = pairs.GetBool(BackTestAllowedKey) ?? false;
            IsMT4User = pairs.GetBool(IsMt4UserKey) ?? false;
            IsPRIIPsUser = pairs.GetBool(IsPriipsUserKey) ?? false;
            ShowMargin = pairs.GetBool(ShowMarginKey) ?? false;
            NewsRegion = pairs.GetValue(NewsRegionKey, "");
            AllowTrailingStop = pairs.GetBool(AllowTrailingStopKey) ?? false;
            // Spaces become underscores, so "My Layout" is stored as "My_Layout".
            ATProDefaultWorkspace = pairs.GetValue(AtProDefaultWorkspaceKey, "").Replace(" ", "_");
            ExpandAop = pairs.GetBool(ExpandAopKey) ?? false;
            ShowPriceAlerts = pairs.GetBool(ShowPriceAlertsKey) ?? false;
            ShowPriceAlertsEmail = pairs.GetBool(EmailPriceAlertsKey) ?? false;
            // The text is parsed as a double and rounded, so "2.6" gives 3. Math.Round rounds
            // halves to even, so "2.5" gives 2 and "3.5" gives 4. The value falls back to 1 when
            // none is produced.
            NewsRefreshPeriod = pairs.GetValue(NewsRefreshPeriodKey, s => (int) Math.Round(double.Parse(s))) ?? 1;
            NewsManualRefresh = pairs.GetBool(NewsManualRefreshKey) ?? true;
            LogOutPositionCount = pairs.GetBool(LogOutPositionCountKey) ?? false;
            LogOutCfo = pairs.GetBool(LogOutCfoKey) ?? false;
            OneLineFxPricing = pairs.GetBool(OneLineFxPricingKey) ?? false;
            GettingStartedForex = pairs.GetBool(GettingStartedForexKey) ?? false;
            DemoAccountExpiryDays = pairs.GetInt(DemoAccountExpiryDaysKey, 0);
            DemoAccountExpiryTitle = pairs.GetValue(DemoAccountExpiryTitleKey, "");
            DemoAccountExpiryMessage = pairs.GetValue(DemoAccountExpiryMessageKey, "");
            DemoAccountExpiryButtonText = pairs.GetValue(DemoAccountExpiryButtonTextKey, "");
            DemoAccountExpiryApply = pairs.GetValue(DemoAccountExpiryApplyKey, "");
            DemoAccountExpiryButtonLater = pairs.GetValue(DemoAccountExpiryButtonLaterKey, "");
            // Upper limit for chart bars, with 2500 as the fallback; the default bar count read on
            // the next line is capped against it further down.
            MaxBarsCountMaxValue = pairs.GetPositiveInt(ChartMaxBarsKey, 2500);
            MaxBarsCountDefaultValue = pairs.GetPositiveInt(ChartDefaultBarsKey, DefaultBarsCountValue);
            // The refresh time is read as a whole number, with 30 as the fallback, and then
            // converted with ToMinuteTimeSpan.
            ConversionRateRefreshInterval = pairs.GetPositiveInt(ConversionRateRefreshTimeKey, 30).ToMinuteTimeSpan();
            EnableConversion = pairs.GetBool(EnableConversionKey) ?? false;
            CryptoMarketTagId = pairs.GetValue(CryptoMarketTagKey, int.Parse);
            AllMarketsRequest = pairs.GetBool(AllMarketsRequestKey) ?? false;
            // Negating a bool? keeps null, so the ?? still applies: HideATProShortcut true gives
            // false, false gives true, and no value gives true.
            ShowAtProShortcut = !pairs.GetBool(HideAtProShortcutKey) ?? true;
            IsCommissionsCostOfTradeVisible = pairs.GetBool(CostOfTradeCommissionsKey) ?? false;
            IsSpreadCostOfTradeVisible = pairs.GetBool(CostOfTradeSpreadCostKey) ?? false;
            IsPipPointPnlVisible = pairs.GetBool(ShowPipPnlKey) ?? false;
            ShowPlatformPiiMessage = pairs.GetBool(ShowPlatformPiiMessageKey) ?? false;
            ShowCalleriaInsider = pairs.GetBool(ThomsonCalleriaInsiderKey) ?? false;
            // GetEconomicCalendarSettings deserializes the raw text as JSON into an
            // EconomicCalendarKvp.
            EconomicCalendar = pairs.GetObject(EconomicCalendarKey, GetEconomicCalendarSettings);
            IsNfaTargetClose = pairs.GetBool(IsNfaTargetCloseKey) ?? false;
            // Must run after EconomicCalendar is set. The calendar is enabled only when the object
            // and its Data exist and both Title and Link hold non-whitespace text, so a null
            // object gives false.
            IsEconomicCalendarEnabled = _economicCalendarValidator.Validate(EconomicCalendar);
            IsForexJp = pairs.GetBool(ForexJpKey) ?? false;
            ShowKOLots = pairs.GetBool(ShowKOtextKey) ?? false;

            // Starts false because the out assignment below happens only when the right side of ??
            // runs.
            bool isSingapore = false;
            // A value that GetBool returns wins and leaves the Singapore flag false. When GetBool
            // yields null, the raw text is compared with "SG" ignoring case: "sg" sets both flags
            // true, and any other text sets both false.
            IsKoMarginSimulation = pairs.GetBool(KoMarginSimulationKey)
                ?? GetSgMarginSimulation(pairs.GetValue(KoMarginSimulationKey,""), out isSingapore);
            IsSgKoMarginSimulation = isSingapore;
            // Any JSON error is caught and yields null, so code reading PerformanceAnalytic has to
            // allow for null.
            PerformanceAnalytic = GetPerformanceAnalyticOptions(pairs.GetValue(PerformanceAnalyticKey, ""));
            // Comma-separated integers, so "4,9,12" gives [4, 9, 12]; blank text gives an empty
            // array.
            ChartsToRemoveByIds = GetIntArray(pairs.GetValue(RemovedChartsKey, ""));
            CustomerServicePhone = pairs.GetValue(CustomerServicePhoneKey, "");
            // Runs after both bar values are read. A configured default of 3000 with a maximum of
            // 2500 becomes 2500, so the default never exceeds the maximum.
            if (MaxBarsCountDefaultValue > MaxBarsCountMaxValue)
            {
                MaxBarsCountDefaultValue = MaxBarsCountMaxValue;
            }
            GoogleAnalyticsEnabled = pairs.GetBool(GoogleAnalyticsEnabledKey) ?? false;
            // Falls back to true, so system adapters may auto-trade unless this reads false,
            // always subject to AllowTradingSystems.
            _isAutoTradingEnabled = pairs.GetBool(AutoTradingEnabledKey) ?? true;
            // Matching is by enum name ignoring case, so "bid" and "BID" both give PriceType.Bid.
            ChartDefaultPrice = pairs.GetValue(ChartDefaultPriceKey, GetPriceType) ?? DefaultChartPriceType;
            // Text such as "[{1,2},{3,4}]" becomes {1: 2, 3: 4}. The result is null rather than
            // empty when nothing usable is found.
            ChartsToReplace = GetChartsToReplace(pairs.GetValue(ReplaceChartsKey, ""));
            ShowPriceToleranceOnDealTicket = pairs.GetBool(PriceToleranceOnDTKey) ?? false;
        }

        #endregion

        /// <summary>
        /// The full list of names to request: this class's keys followed by the Urls keys.
        /// </summary>
        public static string[] GetAllKeys()
        {
            return Keys.Concat(Urls.Keys).ToArray();
        }

        /// <summary>
        /// Enumerable.Except is a set difference, so the result also drops duplicate names, and a
        /// null keys argument throws ArgumentNullException.
        /// </summary>
        public static string[] GetAllKeysExceptOf(string[] keys)
        {
            return Keys.Concat(Urls.Keys).Except(keys).ToArray();
        }

        /// <summary>
        /// Each comma-separated piece goes through int.Parse, which allows surrounding whitespace.
        /// It throws on anything non-numeric, including the empty piece in "1,,2", and that
        /// exception is not caught here.
        /// </summary>
        private static int[] GetIntArray(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return new int[] {};
            }

            var stringArr = value.Split(',');

            if (stringArr.Length == 0)
            {
                return new int[] {};
            }

            return stringArr.Select<string, int>(int.Parse).ToArray();
        }

        /// <summary>
        /// A linear, case-insensitive ordinal scan over the cached enum names; text that matches
        /// none falls back to DefaultChartPriceType instead of throwing.
        /// </summary>
        private static PriceType GetPriceType(string value)
        {
            foreach (PriceType type in PriceTypes)
            {
                if (String.Compare(type.ToString(), value, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return type;
                }
            }
            return DefaultChartPriceType;
        }

        /// <summary>
        /// Deserializes the JSON text with Json.NET; any exception, from malformed JSON or a type
        /// mismatch, is caught and turned into null.
        /// </summary>
        private static PerformanceAnalyticsOptions GetPerformanceAnalyticOptions(string value)
        {
            try
            {
                return JsonConvert.DeserializeObject<PerformanceAnalyticsOptions>(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Used as the GetObject parser for EconomicCalendar_Link; whatever it returns, including
        /// null, is then checked by the validator.
        /// </summary>
        private static EconomicCalendarKvp GetEconomicCalendarSettings(string value)
        {
            return JsonConvert.DeserializeObject<EconomicCalendarKvp>(value);
        }

        /// <summary>
        /// Returns the same value it writes to the out parameter, so one call both feeds the ?? in
        /// the constructor and sets the Singapore flag.
        /// </summary>
        private static bool GetSgMarginSimulation(string value, out bool isSg)
        {
            isSg = String.Equals(value, "SG", StringComparison.InvariantCultureIgnoreCase);
            return isSg;
        }

        private Dictionary<int, int> GetChartsToReplace(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Splitting on brackets, braces and commas leaves numbers mixed with empty or other
            // tokens. Only tokens that int.TryParse accepts are kept, in their original order.
            // Example: "[{1,2},{1,5},{7}]" keeps 1, 2, 1, 5, 7.
            var list = value.Split(new []{'[', ']', '{', '}', ','}).Where(x => int.TryParse(x, out _)).ToArray();

            var dict = new Dictionary<int, int>();
            // Kept tokens are taken two at a time as key and replacement. In the example, 1→2 is
            // added; the repeated key 1 makes Add throw and is skipped, so the first mapping wins.
            // The unpaired 7 makes list[i + 1] throw IndexOutOfRangeException and is skipped too,
            // which leaves {1: 2}.
            for (var i = 0; i < list.Length; i += 2)
            {
                try
                {
                    dict.Add(int.Parse(list[i]), int.Parse(list[i + 1]));
                }
                catch (Exception)
                {
                    continue;
                }
            }

            // Input with no complete pair ends up as null, the same as the blank-input case above.
            if (dict.Count <= 0)
            {
                return null;
            }

            return dict;
        }
    }
}
