/*
 * Shows the trade size as an account-currency value: the parent's amount divided by the market's
 * quantity conversion factor.
 */
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Portfolio;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class SpreadTradeSizePipModel : TradeSizePipModel
    {
        public SpreadTradeSizePipModel(IAccountMarginService accountMarginService, IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, IMoneyService moneyService)
            : base(accountMarginService, dataFormatter, localizationRegistry, moneyService)
        {
        }

        protected override string BuildValue()
        {
            // A null amount counts as 0 and a null factor as 1; for example, amount 5000 with
            // factor 100 gives 50, shown after the currency ISO code.
            decimal value = ParentModel.Amount ?? 0;
            decimal divisor = Market.QuantityConversionFactor ?? 1;

            return $"{AccountMargin.CurrencyISO} {GetValueText(value / divisor)}";
        }
    }
}
