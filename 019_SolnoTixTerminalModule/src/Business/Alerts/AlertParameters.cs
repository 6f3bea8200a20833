using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    /// <summary>
    /// Parameters for creating a new alert
    /// </summary>
    public class AlertParameters : IAlertParameters
    {
        /// <summary>
        /// Market cfd id to set alert for
        /// </summary>
        public int MarketId { get; set; }

        /// <summary>
        /// Initial price in form to create order
        /// </summary>
        public decimal? InitialPrice { get; set; }

        /// <summary>
        /// Identifies where the alert request came from. It is passed through to the alert dialog.
        /// </summary>
        public Origin Origin { get; set; }
    }
}
