/*
 * Gives price formatting figures, the number of decimal digits and the point size, for one market.
 * The market is supplied by Initialize and cleared by Dispose. Both queries return zero while no
 * market is held.
 */
using System;
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class TradingInfoUtilityService : ITradingInfoUtilityService
    {
        private IMarket _market;

        public int SymbolDigits()
        {
            // Zero before Initialize, after Dispose, or when Initialize was given null.
            return _market?.PriceDecimalPlaces ?? 0;
        }

        public decimal SymbolPoint()
        {
            // Converts the market's decimal places through PipsHelper.ToPipSize. It returns zero
            // when no market is held.
            return _market?.PriceDecimalPlaces == null ? decimal.Zero : PipsHelper.ToPipSize(_market.PriceDecimalPlaces);
        }

        public void Initialize(IMarket market)
        {
            _market = market;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The market reference is released only on an explicit Dispose; a call with false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            _market = null;
        }
        #endregion
    }
}
