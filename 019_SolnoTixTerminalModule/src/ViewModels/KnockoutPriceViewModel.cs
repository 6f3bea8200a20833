/*
 * Holds a knockout price, the market's formatted text for it, and whether the last assignment
 * raised it.
 */
using IxneDor.Core;
using SolnoTix.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class KnockoutPriceViewModel : ObjectBase
    {
        private readonly IMarket _market;
        private bool _isMovedUp;
        private decimal _price;
        private string _priceValue;

        public bool IsMovedUp
        {
            get { return _isMovedUp; }
            private set { Set(ref _isMovedUp, value); }
        }

        public decimal Price
        {
            get { return _price; }
            set
            {
                // Compared before storing, so setting the same price again makes this false.
                // Example: 10 then 12 gives true, and 12 again gives false. The text is
                // re-formatted only when the price actually changes.
                IsMovedUp = value > _price;               
                if (Set(ref _price, value))
                {
                    PriceValue = _market.FormattedKnockoutPrice(value);
                }
            }
        }

        public string PriceValue
        {
            get { return _priceValue; }
            private set { Set(ref _priceValue, value); }
        }

        public KnockoutPriceViewModel(IMarket market)
        {
            _market = market;
        }
    }
}
