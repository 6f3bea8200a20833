/*
 * Describes one row of the open positions grid as a bindable view model. It covers the row's
 * identity, trading account, market and its status, prices, amounts, stop and limit text, and the
 * commands a row offers. Through the inherited interfaces it raises property change events and
 * responds to localization. Several numbers sit beside a read-only string of related name, such as
 * Margin and MarginValue, OpenTradeEquity and OpenTradeEquityValue, ExecutedDate and
 * ExecutedDateValue, and BreakevenPrice and BreakevenPriceValue. An assigned IDataSource supplies
 * the row's formatting and refreshes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using IxneDor.Collections;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public interface IDataRow : IViewModelBase, INotifyPropertyChanged, ILocalizationDepended
    {
        int RowId { get; }

        /// <summary>
        /// Child entries are typed as object, so the collection accepts entries of any kind.
        /// </summary>
        IObservableCollection<object> Items { get; }

        string TradingAccountName { get; set; }

        string TradingAccountCode { get; set; }

        bool IsTradingAccountVisible { get; }

        bool IsExpandable { get; set; }

        bool IsExpanded { get; set; }

        string ProfileName { get; set; }

        IAlertCommands AlertCommands { get; set; }

        IDelegateCommand ReversePositionCommand { get; set; }

        IDelegateCommand ClosePositionCommand { get; set; }

        IDelegateCommand EditPositionCommand { get; set; }

        IDelegateCommand RemoveAllAttachedOrdersCommand { get; set; }

        IDelegateCommand CloseMarketPositionsCommand { get; set; }

        IDelegateCommand CloseMarketBuyPositionsCommand { get; set; }

        IDelegateCommand CloseMarketSellPositionsCommand { get; set; }

        IDelegateCommand CloseAllPositionsCommand { get; set; }

        /// <summary>
        /// The buy and sell market commands take an Origin parameter, unlike the other row
        /// commands.
        /// </summary>
        IDelegateCommand<Origin> BuyMarketCommand { get; set; }

        IDelegateCommand<Origin> SellMarketCommand { get; set; }

        /// <summary>
        /// Auto rollover is changed through an async command, the only async one on the row.
        /// </summary>
        IAsyncCommand ChangeAutoRolloverCommand { get; set; }

        string CloseButtonToolTip { get; set; }

        bool IsMarketStatusNormal { get; }

        MarketStatusSummary MarketStatus { get; set; }

        bool IsStopsAndLimitsVisible { get; set; }

        bool IsStopLimitEnabled { get; }

        int? OrderId { get; set; }

        bool IsNfaClosureDisabled { get; set; }

        string MarginValue { get; }

        decimal? Margin { get; set; }

        decimal? OpenTradeEquity { get; set; }

        string OpenTradeEquityValue { get; }

        DateTime? ExecutedDate { get; set; }

        string ExecutedDateValue { get; }

        string Currency { get; set; }

        string LimitValue { get; set; }

        string LimitPrompt { get; set; }

        string StopValue { get; set; }

        string StopPrompt { get; set; }

        string CloseValue { get; set; }

        decimal? Close { get; set; }

        string BreakevenPriceValue { get; }

        decimal? BreakevenPrice { get; set; }

        decimal Open { get; set; }

        decimal Amount { get; set; }

        string BuySell { get; set; }

        bool? AutoRollover { get; set; }

        string AutoRolloverValue { get; set; }

        string TicketId { get; set; }

        /// <summary>
        /// This property is write-only: the row takes an IMarket but exposes only MarketName and
        /// MarketId for reading, and the attribute silences the analyzer rule against write-only
        /// properties.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        IMarket Market { set; }

        string MarketName { get; set; }

        int MarketId { get; }

        decimal? InitialPrice { get; }

        Origin Origin { get; }

        /// <summary>
        /// Settable so that a source can be attached after the row exists; the factory builds data
        /// sources from a row, and the row holds one back here.
        /// </summary>
        IDataSource DataSource { get; set; }

        decimal? PipPointPnl { get; set; }

        decimal? OpenKnockoutPrice { get; set; }

        decimal? CurrentKnockoutPrice { get; set; }
    }
}
