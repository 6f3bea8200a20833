using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Saves a price alert; the result is the id the server gives the alert.
    /// </summary>
    public class SavePriceAlertRequest : SecuredRequest<int>
    {
        public SavePriceAlertRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        /// <summary>
        /// Gets or sets the alert to save.
        /// </summary>
        public SaveAlertRequestDTO Alert { get; set; }

        protected override int InvokeService(IFenvaRexService client)
        {
            return client.SavePriceAlert(Alert);
        }
    }
}
