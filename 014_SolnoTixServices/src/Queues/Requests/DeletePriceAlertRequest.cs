using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Deletes price alert
    /// </summary>
    public class DeletePriceAlertRequest : SecuredRequest<bool>
    {
        /// <summary>
        /// Gets or sets the alert id.
        /// </summary>
        /// <value>The alert id.</value>
        public int AlertId { get; set; }

        public DeletePriceAlertRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override bool InvokeService(IFenvaRexService client)
        {
            // The id is sent as text. An unset AlertId sends "0". Only one attempt is made.
            return client.DeletePriceAlert(AlertId.ToString());
        }
    }
}
