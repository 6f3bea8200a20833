/*
 * Adds two terminal flags to the shared settings service and names each kind of settings data the
 * terminal stores.
 */
using System.Diagnostics.CodeAnalysis;
using IxneDor.Interfaces;

namespace SolnoTix.TerminalModule.Business.Storage.Settings
{
    public interface ITerminalSettingsService : ISettingsService
    {
        bool ShowTreeInOpenPositions { get; }
        bool IsInitialRun { get; }
    }

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering members
    /// shifts the numbers of those after them. The SuppressMessage attributes silence the
    /// analyzer's spelling rule for two member names that are kept exactly as written.
    /// </summary>
    public enum SettingsDataType
    {
        Localization,
        AccountDetails,
        AdvisorAccountDetails,
        OpenPositions,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prders")]
        PendingPrders,
        TradingActivity,
        AdvancedRates,
        ClosedPositions,
        ClosedOrders,
        AlertsActivity,
        PriceAlerts,
        PrintOptions,
        GlobalSettings,
        PopularMarkets,
        Watchlist,
        SearchForMarket,
        SoundOn,
        DataInspection,
        LoginSettings,
        ChartSettings,
        NewsProperties,
        TradingSystemAlertsActivity,
        PriceReport,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Miscelanous")]
        Miscelanous
    }
}
