/*
 * Plain data holder that carries an order request together with its market information, account
 * currency and optional knockout price.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class KnockoutPriceNewOrderDTOViewModel
    {
        public decimal? KnockoutPrice { get; set; }
        public NewTradeOrderRequestDTO Request { get; set; }
        public ApiMarketInformationDTO Market { get; set; }
        public string AccountCurrency { get; set; }
    }
}
