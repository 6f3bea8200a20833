/*
 * Calls a performance-analytics HTTP API to fetch a client account's info or to create a session
 * token, and returns the deserialized DTO or null. The URL template is read from the session's
 * server settings at construction. It is replaced whenever a ServerSettingsChangedEvent is
 * published, so later calls use the new address. Each request formats that template with an empty
 * first argument and an account-specific second argument. It then sends the request on a new
 * HttpClient and logs and swallows any exception, returning null.
 */
using IxneDor.Logging;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using ChasingReturns.Services.DataObjects;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ChasingReturns.Services
{
    public class ChasingReturnsApiClient : IChasingReturnsApiClient
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Composite format template; if the settings lack the analytic section it is null,
        /// string.Format then throws ArgumentNullException, and the catch logs it and returns null.
        /// </summary>
        private string _url;
        public ChasingReturnsApiClient(IEventAggregator aggregator, ISession session, ILogger logger)
        {
            _url = session.ServerSettings?.PerformanceAnalytic?.ApiUrl;
            _logger = logger;

            aggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerChangedEvent);
        }

        private void OnServerChangedEvent(SolnoTix.Services.Settings.IServerSettings serverSettings)
        {
            _url = serverSettings?.PerformanceAnalytic?.ApiUrl;
        }

        public async Task<ChasingReturnsClientInfoResponseDTO> GetClientInfoAsync(int clientAccountId)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    // Placeholder {0} gets an empty string and {1} the account id, e.g.
                    // ".../{0}accounts/{1}" with id 42 becomes ".../accounts/42".
                    string requestUrl = string.Format(_url, string.Empty, clientAccountId);
                    HttpResponseMessage response = await httpClient.GetAsync(requestUrl);
                    // A non-success status yields null without logging anything.
                    return response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<ChasingReturnsClientInfoResponseDTO>(await response.Content.ReadAsStringAsync()) : null;
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex.Message, ex);
                    return null;
                }
            }
        }

        public async Task<ChasingReturnsTokenResponseDTO> GetTokenAsync(int clientAccountId, string token)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                try
                {
                    // The caller's platform token is attached as a header on this per-call client
                    // only.
                    httpClient.DefaultRequestHeaders.Add("platformSessionToken", token);

                    // For id 42, {1} becomes "42/sessions"; the POST sends no body.
                    string requestUrl = string.Format(_url, string.Empty, $"{clientAccountId}/sessions");
                    HttpResponseMessage response = await httpClient.PostAsync(requestUrl, null);
                    return response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<ChasingReturnsTokenResponseDTO>(await response.Content.ReadAsStringAsync()) : null;
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex.Message, ex);
                    return null;
                }
            }
        }
    }
}
