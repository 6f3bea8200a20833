/*
 * Row view model for one managed trading account. It keeps the account it was built for and copies
 * the figures from each margin update into the display properties of the base class.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.TradingAdvisor;
namespace SolnoTix.TerminalModule.ViewModels
{
    public class AdvisorAccountDetailsItemViewModel : AccountViewModelBase
    {
        public TradingAccount Account { get; }

        public AdvisorAccountDetailsItemViewModel(IDataFormatter dataFormatter, TradingAccount account) : base(dataFormatter, null)
        {
            Account = account;
        }

        /// <summary>
        /// Overwrites every displayed figure from the update. The caller picks the rows by client
        /// account id.
        /// </summary>
        public void UpdateMargin(ManagedClientAccountMarginDTO accountMargin)
        {
            CurrencyValue = accountMargin.CurrencyIsoCode;
            Cash = accountMargin.Cash;
            Margin = accountMargin.Margin;
            NetEquity = accountMargin.NetEquity;
            OpenTradeEquity = accountMargin.OpenTradeEquity;
            MarginIndicator = accountMargin.MarginIndicator;
            TradingResource = accountMargin.TradingResource;
        }
    }
}
