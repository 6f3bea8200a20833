/*
 * Read-only view of settings that switch platform features, such as news, alerts, charts, margin,
 * pricing display and demo-expiry texts. AllowTradingSystems is the only member with a setter, and
 * IsAutoTradingEnabled is the only method; it decides per algorithm adapter instead of returning a
 * fixed flag. The remaining members are plain values, nullable tag ids, arrays, option objects and
 * a chart-id map.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;
using IxneDor.Algo;
using SolnoTix.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.Settings.EconomicCalendar;

namespace SolnoTix.Services.Settings
{
    public interface IServerSettings
    {
        bool ShowBanners { get; }
        bool NewsManualRefresh { get; }
        int NewsRefreshPeriod { get; }
        bool ShowPriceAlertsEmail { get; }
        bool ShowPriceAlerts { get; }
        /// <summary>
        /// Nullable, so a tag id may be absent; this also applies to CryptoMarketTagId.
        /// </summary>
        int? PopularMarketTagId { get; }
        bool AllowNewsPanel { get; }
        /// <summary>
        /// The only writable member, so code holding this interface can change this flag.
        /// </summary>
        bool AllowTradingSystems { get; set; }
        bool MultipleAccounts { get; }
        MarketSearchOptions MarketSearch { get; }
        bool AllowMiniSearchInChart { get; }
        decimal[] DefaultAmounts { get; }

        bool AccountSettingIsFifo { get; }

        /// <summary>
        /// The attribute only silences a code-analysis spelling rule for "Calc" and has no runtime
        /// effect.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Calc")]
        bool CalcPnlNonIfx { get; }

        /// <summary>
        /// An interval rather than a count, so callers can use it directly as a timer period.
        /// </summary>
        TimeSpan ConversionRateRefreshInterval { get; }
        bool EnableConversion { get; }
        Urls Urls { get; }
        bool BackTestAllowed { get; }
        bool IsMarketInfoVisible { get; }
        bool IsMT4User { get; }
        bool IsPRIIPsUser { get; }
        bool ShowMargin { get; }
        bool IsEconomicCalendarEnabled { get; }
        string NewsRegion { get; }
        bool AllowTrailingStop { get; }
        string ATProDefaultWorkspace { get; }
        bool ExpandAop { get; }
        bool LogOutPositionCount { get; }
        bool LogOutCfo { get; }
        bool OneLineFxPricing { get; }
        bool GettingStartedForex { get; }
        string DemoAccountExpiryButtonLater { get; }
        string DemoAccountExpiryApply { get; }
        string DemoAccountExpiryMessage { get; }
        string DemoAccountExpiryButtonText { get; }
        string DemoAccountExpiryTitle { get; }
        int DemoAccountExpiryDays { get; }
        int MaxBarsCountMaxValue { get; }
        int MaxBarsCountDefaultValue { get; }
        bool GoogleAnalyticsEnabled { get; }

        /// <summary>
        /// The only method, so the answer can vary with the algorithm adapter passed in.
        /// </summary>
        bool IsAutoTradingEnabled(IAlgorithmAdapter adapter);
        bool ShowAtProShortcut { get; }
        PriceType ChartDefaultPrice { get; }
        bool AllMarketsRequest { get; }
        int? CryptoMarketTagId { get; }
        bool IsCommissionsCostOfTradeVisible { get; }
        bool IsSpreadCostOfTradeVisible { get; }
        bool IsPipPointPnlVisible { get; }
        bool ShowPlatformPiiMessage { get; }
        bool ShowCalleriaInsider { get; }
        bool AllowHedge { get; }
        EconomicCalendarKvp EconomicCalendar { get; }
        bool IsNfaTargetClose { get; }
        bool IsForexJp { get; }
        bool IsKoMarginSimulation { get; }
        bool IsSgKoMarginSimulation { get; }
        PerformanceAnalyticsOptions PerformanceAnalytic { get; }
        int[] ChartsToRemoveByIds { get; }
        string CustomerServicePhone { get; }
        bool ShowKOLots { get; }

        /// <summary>
        /// Dictionary where the key is the Id of the Chart and the value is the related Id
        /// </summary>
        Dictionary<int, int> ChartsToReplace { get; }

        bool ShowPriceToleranceOnDealTicket { get; }
    }
}
