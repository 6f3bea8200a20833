/*
 * A top-level open position that owns its managed positions and passes its currency to each of
 * them whenever its own currency changes.
 */
using System.Collections.Generic;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Portfolio.Positions {
    public class OpenPosition : OpenPositionBase {

        public List<ManagedPosition> ManagedPositions { get; } = new List<ManagedPosition>();
        /// <summary>
        /// Sets the id and attached orders directly without going through Initialize.
        /// </summary>
        internal OpenPosition(int orderId, ApiIfDoneDTO[] ifDone = null, ApiIfDoneDTO associatedOrders = null) {
            OrderId = orderId;
            IfDone = ifDone;
            AssociatedOrders = associatedOrders;
        }

        public OpenPosition() {
        }

        protected override void OnCurrencyChanged() {
            base.OnCurrencyChanged();
            // This runs only on a real change, because Set invokes the callback only then.
            ManagedPositions.ForEach(p => { p.Currency = Currency; });
        }
    }
}
