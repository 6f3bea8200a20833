/*
 * Position type that keeps a list of ManagedPosition objects and pushes its own Currency into each
 * of them whenever the base class reports a currency change.
 */
using System.Collections.Generic;

using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    public class OpenPosition : OpenPositionBase
    {
        public List<ManagedPosition> ManagedPositions
        {
            get { return _managedPositions; }
        }

        #region Constants/Fields

        private readonly List<ManagedPosition> _managedPositions = new List<ManagedPosition>();

        #endregion

        #region 'Structors

        internal OpenPosition(int orderId, ApiIfDoneDTO[] ifDone = null)
        {
            OrderId = orderId;
            IfDone = ifDone;
        }

        public OpenPosition()
        {
        }

        #endregion

        /// <summary>
        /// Runs the base handling first, then copies the new Currency onto every managed position
        /// so they stay in step with this position.
        /// </summary>
        protected override void OnCurrencyChanged()
        {
            base.OnCurrencyChanged();

            ManagedPositions.ForEach(p => { p.Currency = Currency;});
        }
    }
}
