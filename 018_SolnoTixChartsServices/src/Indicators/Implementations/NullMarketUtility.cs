/*
 * Supplies market precision when no real market is available: a fixed or default digit count, and
 * a point size derived from it.
 */
using SolnoTix.Algo.Interfaces;
using SolnoTix;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public class NullMarketUtility : ITradingInfoUtility
    {
        private int? _symbolDigits;

        public NullMarketUtility(int? symbolDigits = null)
        {
            _symbolDigits = symbolDigits;
        }

        public int SymbolDigits()
        {
            // Without a value passed to the constructor, 2 digits are assumed.
            return _symbolDigits.HasValue ? _symbolDigits.Value : 2;
        }

        public decimal SymbolPoint()
        {
            // The point size is always derived from the digit count by PipsHelper, so it follows
            // any override.
            return PipsHelper.ToPipSize(SymbolDigits());
        }
    }
}
