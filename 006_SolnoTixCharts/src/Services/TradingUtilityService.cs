/*
 * Base trading utility that holds a market reference between Initialize and Dispose and reports no
 * open positions. Both position counts return 0 unless a subclass overrides them, reading the
 * protected Market.
 */
using System;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class TradingUtilityService : ITradingUtilityService
    {
        /// <summary>
        /// Null until Initialize is called and again after Dispose; overrides must allow for that.
        /// </summary>
        protected IMarket Market { get; private set; }

        public virtual int GetSellPositionCount()
        {
            return 0;
        }

        public virtual int GetBuyPositionCount()
        {
            return 0;
        }

        public void Initialize(IMarket market)
        {
            Market = market;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears Market only when called with true, which the public Dispose always passes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            Market = null;
        }
        #endregion
    }
}
