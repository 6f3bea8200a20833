/*
 * Takes tc_text, web_url and api_url from JSON and derives from them two checks of whether terms
 * text and performance analytics can be offered.
 */
using Newtonsoft.Json;

namespace SolnoTix.Services.Settings
{
    public class PerformanceAnalyticsOptions
    {
        public bool IsTermsAndConditionsAvailable => !string.IsNullOrWhiteSpace(Text);



        /// <summary>
        /// Unlike the terms check, Text only has to be non-null here, so an empty or blank Text
        /// still counts as available when both URLs are set.
        /// </summary>
        public bool IsPerformanceAnalyticAvailable => Text != null
            && !string.IsNullOrWhiteSpace(WebUrl)
            && !string.IsNullOrWhiteSpace(ApiUrl);


        [JsonProperty("tc_text")]
        public string Text { get; set; }

        [JsonProperty("web_url")]
        public string WebUrl { get; set; }

        [JsonProperty("api_url")]
        public string ApiUrl { get; set; }
    }
}
