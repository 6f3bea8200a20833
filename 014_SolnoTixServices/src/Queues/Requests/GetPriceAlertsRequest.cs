/*
 * Retrieves the saved price alerts for the session through the secured request pipeline.
 */
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Gets the list of saved price alerts
    /// </summary>
    public class GetPriceAlertsRequest : SecuredRequest<PriceAlertResponseDTO>
    {
        public GetPriceAlertsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            // Raises the retry limit from the single default attempt to MultipleAttempCount (6),
            // so a failing call is made up to six times, with 500 ms pauses, before the error is
            // rethrown.
            AttempCount = MultipleAttempCount;
        }

        protected override PriceAlertResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.GetPriceAlerts();
        }
    }
}
