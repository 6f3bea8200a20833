namespace GALVENO.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    /// <summary>
    /// IWebClient over System.Net.WebClient; the addresses are the callers'.
    /// </summary>
    public class WebClient : IWebClient
    {
        private static readonly Regex TitleRegex = new Regex(@"<title[^>]*>\s*(?<title>.*?)\s*</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        private readonly System.Net.WebClient _client = new System.Net.WebClient();

        /// <inheritdoc/>
        public byte[] UploadValues(string address, NameValueCollection data)
        {
            return this._client.UploadValues(address, data);
        }

        /// <inheritdoc/>
        public Task<byte[]> UploadValuesTask(string address, NameValueCollection data)
        {
            return this._client.UploadValuesTaskAsync(address, data);
        }

        /// <summary>
        /// The text of the page's title element, or null when the page has none.
        /// </summary>
        public async Task<string> GetPageTitle(string address)
        {
            var page = await this._client.DownloadStringTaskAsync(address).ConfigureAwait(false);
            var match = TitleRegex.Match(page);
            return match.Success ? WebUtility.HtmlDecode(match.Groups["title"].Value) : null;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            this._client.Dispose();
        }
    }
}
