/*
 * Probes whether a server URL answers. For a streaming URL it requests the URL itself and checks
 * only the status. Otherwise it requests the URL plus "/smoketest" and also needs a JSON body
 * whose StatusMessage is not empty. Any request or parsing exception is logged as a warning and
 * reported as false.
 */
using System.Net.Http;
using System.Threading.Tasks;
using IxneDor.Helpers;
using IxneDor.Logging;
using Newtonsoft.Json;

namespace SolnoTix.Services.Server.ServerChecker
{
    public class ServerChecker : IServerChecker
    {
        private readonly ILogger _logger;
        private readonly HttpClient _httpClient = new HttpClient();
        private const string TestLink = "/smoketest";

        public ServerChecker(ILogger logger)
        {
            _logger = logger;
        }

        public async Task<bool> CheckServerAsync(string url, bool isLightStreamer = false)
        {
            // Empty or null input is reported as unreachable without sending a request.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var link = isLightStreamer ? url : url + TestLink;
            HttpResponseMessage response;

            try
            {
                response = await _httpClient.GetAsync(link);
            }
            catch (System.Exception e)
            {
                _logger.Warning("Error while getting response by address:" + link, e);
                return false;
            }

            // A failed status ends both kinds of check with false; a streaming check with a
            // success status ends here with true.
            if (!response.IsSuccessStatusCode || isLightStreamer)
            {
                return response.IsSuccessStatusCode;
            }
            try
            {
                var responce = await response.Content.ReadAsStringAsync();
                var responseObject = JsonConvert.DeserializeObject<SmokeTestResponse>(responce);
                return StringUtility.IsNotEmpty(responseObject.StatusMessage);
            }
            catch (System.Exception ex)
            {
                _logger.Warning("Error while getting object by response message", ex);
                return false;
            }
        }

        private class SmokeTestResponse
        {
            public string StatusMessage { get; set; }
        }
    }
}
