using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    /// <summary>
    /// parameters for changing price on alert
    /// </summary>
    public class ChangePriceParams
    {
        /// <summary>
        /// Sets alert id
        /// </summary>
        public int AlertId { get; }

        /// <summary>
        /// Sets value for a new price
        /// </summary>
        public decimal Price { get; }

        /// <summary>
        /// Sets origin
        /// </summary>
        public Origin Origin { get; set; }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="alertId"></param>
        /// <param name="value"></param>
        /// <param name="origin"></param>
        public ChangePriceParams(int alertId, decimal value, Origin origin)
        {
            // AlertId and Price are fixed once constructed. Origin can still be changed later.
            AlertId = alertId;
            Price = value;
            Origin = origin;
        }
    }
}
