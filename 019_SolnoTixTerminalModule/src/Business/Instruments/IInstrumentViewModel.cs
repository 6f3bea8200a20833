/*
 * Presents one market instrument to the UI: its identity, trade amount limits and formatting,
 * market status, expiry and live price, plus commands for trading, info, watchlists, news and
 * charts. New prices arrive through Update and the refresh methods, and DataChanged lets views
 * react. A listener registers with Subscribe, which returns a Subscription, and is removed by
 * passing the same listener object to Unsubscribe.
 */
using System;
using System.Globalization;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Business.Instruments
{
    public interface IInstrumentViewModel
    {
        ICommandBase BuyMarketCommand { get; }
        ICommandBase ShowInfoCommand { get; }
        ICommandBase SellMarketCommand { get; }
        ICommandBase OpenWatchlistsToAddCommand { get; }
        ICommandBase OpenNewsCommand { get; }
        ICommandBase OpenChartCommand { get; }
        ICommandBase BuyConditionalCommand { get; }
        string Name { get; }
        string KnockoutMarketName { get; set; }
        int MarketId { get; }
        int DecimalPlaces { get; }
        /// <summary>
        /// Amount is nullable, so it can hold no trade size at all; MinAmount and MaxAmount are
        /// exposed alongside it as its limits.
        /// </summary>
        decimal? Amount { get; set; }
        int? PriceTolerance { get; set; }
        string AmountValue { get; }
        decimal MinAmount { get; }
        decimal MaxAmount { get; }
        MarketStatusSummary MarketStatus { get; }
        string MarketStatusName { get; }
        DateTime? ExpiryUtc { get; }
        string ExpiryUtcValue { get; }
        /// <summary>
        /// Amount formatting comes as a NumberFormatInfo plus separate format strings for display
        /// and for editing.
        /// </summary>
        NumberFormatInfo AmountFormatInfo { get; }
        string AmountDisplayFormatString { get; }
        string AmountEditFormatString { get; }
        ApiMarketInformationDTO Market { get; }
        bool IsMarketStatusNormal { get; }
        IMarketPrice MarketPrice { get; }

        event EventHandler DataChanged;

        void Update(PriceDTO price);
        void Refresh();
        void RefreshPrice();
        void OnServerSettingsChanged();
        void Unsubscribe(object listener);
        Subscription Subscribe(object listener);
        /// <summary>
        /// Accepts an array of default trade amounts; how one is picked from it is left to the
        /// implementation.
        /// </summary>
        void SetDefaultAmounts(decimal[] defaultTradeAmounts);
    }
}
