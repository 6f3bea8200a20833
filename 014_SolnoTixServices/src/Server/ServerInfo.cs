/*
 * Describes one server: a name, trading API, DMA API and streaming addresses, and an optional
 * reset-password address. AllServers holds the two built-in entries, Live first and then Practice.
 * The name alone decides IsLive and the translation key.
 */
namespace SolnoTix.Services.Server
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("Name: {Name}, TradingApi: {RestApiUrl}, LightApi: {StreamingUrl}")]
    public class ServerInfo
    {
        private const string TranslationPrefix = "ServerInfo_";
        public const string LiveAccountKey = "Live";
        public const string PracticeAccountKey = "Practice";

        public static readonly string CustomServerName = "Custom";
        public static readonly ServerInfo[] AllServers =
        {
            new ServerInfo(LiveAccountKey, "https://api.trading.example/TradingApi", "https://dmaapi.trading.example/tradingapi","https://push.trading.example")
			{ResetPasswordUrl = "https://trade.accounts.example/forgottenpassword/resetpassword.aspx"},
			new ServerInfo(PracticeAccountKey, "https://apipreprod.trading.example/TradingApi", "https://apipreprod.trading.example/tradingapidma","https://pushpreprod.tradingtest.example")
			{ResetPasswordUrl = "https://trade-ppe.accounts.example/forgottenpassword/resetpassword.aspx"},
        };

        /// <summary>
        /// Name, restApiUrl and streamingUrl must not be null; dmaApiUrl may be.
        /// </summary>
        public ServerInfo(string name, string restApiUrl, string dmaApiUrl, string streamingUrl)
        {
            if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

            if (restApiUrl == null)
			{
				throw new ArgumentNullException(nameof(restApiUrl));
			}

            if (streamingUrl == null)
			{
				throw new ArgumentNullException(nameof(streamingUrl));
			}

            Name = name;
            RestApiUrl = restApiUrl;
            DmaApiUrl = dmaApiUrl;
            StreamingUrl = streamingUrl;
        }

        /// <summary>
        /// Leaves every property null; the URL properties are get-only, so they stay null.
        /// </summary>
        internal ServerInfo()
        {
        }

        public string Name { get; }
        public string RestApiUrl { get; }
        public string DmaApiUrl { get; }
        public string StreamingUrl { get; }

        /// <summary>
        /// The only settable property, which is why the built-in entries set it in their
        /// initializers.
        /// </summary>
        public string ResetPasswordUrl { get; set; }
        public bool IsLive => Name == LiveAccountKey;
        /// <summary>
        /// For example, the Practice entry gives "ServerInfo_Practice".
        /// </summary>
        public string TranslationKey => TranslationPrefix + Name;
    }
}
