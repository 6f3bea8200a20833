/*
 * Turns a flat array of name/value settings into typed URL properties, looking each one up by a
 * fixed key constant. Keys lists every name the constructor reads, so callers can enumerate or
 * request exactly that set. Values come from extension helpers such as GetUrl, GetBool and
 * GetUrlInfoPatterns. The fundamental and technical URLs are kept only when their availability
 * flag is true. KID entries are JSON objects read into LinkInfo and wrapped as
 * KeyInformationDocument, and entries that fail are logged and skipped.
 */
using IxneDor.Core;
using IxneDor.Logging;
using GALVENO.Services.Logging;
using SolnoTix.Services.DataObjects.Extensions;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System;

namespace SolnoTix.Services.Settings
{
    /// <summary>
    /// Stores many urls
    /// </summary>
    public class Urls
    {
        /// <summary>
        /// The parameterless constructor keeps this default; the pairs constructor replaces it with
        /// the caller's logger, which GetKid writes warnings to.
        /// </summary>
        private readonly ILogger _logger = new NullLogger();
        
        /// <summary>
        /// Setting names looked up in the pairs; the app-name key and the research mask stay
        /// private while the rest are visible across the assembly.
        /// </summary>
        internal const string AccountPagePatternKey = "HTML_Account_Page";
        private const string AdvantageWebAppNameKey = "AdvantageWebAppName";
        internal const string AdvantageWebUrlKey = "AdvantageWebURL";
        internal const string MarketInfoUrlKey = "MarketInfoLITE_url";
        internal const string TradeHistoryUrlKey = "tradeH_historyURL";
        internal const string TermsAndConditionsKey = "ADVT_TermsURL";
        internal const string HelpKey = "ATPRO_HelpURL";
        internal const string ChangePasswordKey = "MyAccountURL_ChangePassword";
        internal const string FeedbackProcessUrlKey = "feedback_process_url";
        internal const string OnlineChatUrlKey = "Online_Chat_URL";
        internal const string FundamentalAvailableKey = "reFundamental_Available";
        internal const string FundamentalUrlKey = "reFundamental_researchUrl";
        internal const string TechnicalAvailableKey = "reTechnical_Available";
        internal const string TechnicalUrlKey = "reTechnical_researchUrl";
        /// <summary>
        /// GetResearchUrlKeys appends 1 through ResearchUrlCount to this prefix, giving
        /// ATPro_research_link_1 up to ATPro_research_link_10.
        /// </summary>
        private const string ResearchUrlMask = "ATPro_research_link_";
        internal const string TechnicalSupportForumKey = "technical_support_forum";
        internal const string TwoFactorAuthenticationUrlKey = "Account2FA";

        /// <summary>
        /// Keys and the ResearchPatterns lookup both call GetResearchUrlKeys, so changing this
        /// count changes both together.
        /// </summary>
        private const int ResearchUrlCount = 10;

        /// <summary>
        /// Each of these keys holds a JSON link object; GetKids keeps this order and drops any key
        /// that is blank or fails to parse.
        /// </summary>
        internal static readonly string[] KidsKeys = new[]
        {
            "SpreadEquityKID", "SpreadIndexKID", "SpreadBondKID", "SpreadFXKID", "SpreadCommodityKID", "SpreadInterestRateKID",
            "CFDEquityKID", "CFDIndexKID", "CFDBondKID", "CFDFXKID", "CFDCommodityKID", "CFDInterestRateKID",
            "OptionsSpreadKID", "OptionsCFDKID"
        };

        /// <summary>
        /// Fixed key groups that the constructor reads as titled URL patterns into FaradayPatterns,
        /// RecogniaPatterns and AutochartistPatterns.
        /// </summary>
        internal static readonly string[] FaradayKeys = new[]
        {
            "Faraday_1", "Faraday_2", "Faraday_3", "Faraday_4", "Faraday_5"
        };

        internal static readonly string[] RecogniaKeys = new[]
        {
            "Recognia_1", "Recognia_2", "Recognia_3"
        };

        internal static readonly string[] AutochartistKeys = new[]
        {
            "Autochartist_1", "Autochartist_2", "Autochartist_3", "Autochartist_4"
        };   
         
        internal const string GettingStartedUrlKey = "ATPro_GettingStarted_URL";
        internal const string MyAccountPiiUrlKey = "Desktop_MyAccount_PII";
        internal const string DmaWidgetKey = "DMA_Widget";
        internal const string TradingApiUrlKey = "TradingAPI_URL";
        internal const string LightStreamerUrlKey = "LightStreamer_URL";
        internal const string DmaTradingApiUrlKey = "DMATradingAPI_URL";
        internal const string AddLiveAccUrlKey = "AddLiveAcc";

        /// <summary>
        /// Builds a new sequence on every read: the 23 single keys, then the 14 KID keys, the 10
        /// research keys, and the 5 Faraday, 3 Recognia and 4 Autochartist keys, 59 names in all. A
        /// key that the constructor reads but that is not added here is left out of this list.
        /// </summary>
        internal static IEnumerable<string> Keys
        {
            get
            {
                return new[]
                {
                    AccountPagePatternKey,
                    OnlineChatUrlKey,
                    AdvantageWebUrlKey,
                    MarketInfoUrlKey,
                    TradeHistoryUrlKey,
                    TermsAndConditionsKey,
                    ChangePasswordKey,
                    HelpKey,
                    FeedbackProcessUrlKey,
                    AdvantageWebAppNameKey,
                    FundamentalUrlKey,
                    TechnicalUrlKey,
                    FundamentalAvailableKey,
                    TechnicalAvailableKey,
                    TechnicalSupportForumKey,
                    TwoFactorAuthenticationUrlKey,
                    GettingStartedUrlKey,
                    MyAccountPiiUrlKey,
                    DmaWidgetKey,
                    TradingApiUrlKey,
                    LightStreamerUrlKey,
                    DmaTradingApiUrlKey,
                    AddLiveAccUrlKey
                }
                    .Concat(KidsKeys)
                    .Concat(GetResearchUrlKeys())
                    .Concat(FaradayKeys)
                    .Concat(RecogniaKeys)
                    .Concat(AutochartistKeys);
            }
        }

        /// <summary>
        /// Url template for account page
        /// </summary>
        public string AccountPagePattern { get; internal set; }

        /// <summary>
        /// Each of these is assigned only by the pairs constructor, from its matching key constant.
        /// </summary>
        public string MarketUrlPattern { get; internal set; }
        public string TradeHistoryPattern { get; internal set; }
        public string TermsAndConditionsUrl { get; internal set; }
        public string ChangePasswordUrl { get; internal set; }
        public string OnlineChatUrl { get; internal set; }
        public string FeedbackProcessUrl { get; internal set; }
        public string AdvantageWebUrl { get; internal set; }
        public string AdvantageWebUrlTitle { get; internal set; }
        public string HelpUrl { get; internal set; }
        public string FundamentalUrl { get; internal set; }
        public string TechnicalUrl { get; internal set; }
        public string TechnicalSupportForum { get; internal set; }
        /// <summary>
        /// Each pattern array holds what GetUrlInfoPatterns yields for its key group, copied with
        /// ToArray.
        /// </summary>
        public TitledUrlPattern[] ResearchPatterns { get; internal set; }
        public TitledUrlPattern[] FaradayPatterns { get; internal set; }
        public TitledUrlPattern[] RecogniaPatterns { get; internal set; }
        public TitledUrlPattern[] AutochartistPatterns { get; internal set; }
        public string TwoFactorAuthenticationPattern { get; internal set; }
        public TitledUrlPattern DmaWidgetPattern { get; internal set; }
        /// <summary>
        /// Holds only KID keys whose value is non-blank and deserializes, so it can be shorter than
        /// KidsKeys or empty.
        /// </summary>
        public KeyInformationDocument[] Kids { get; internal set; }
        public string GettingStartedUrl { get; internal set; }
        public string MyAccountPiiUrl { get; internal set; }
        public string TradingApiUrl { get; internal set; }
        public string LightStreamerUrl { get; internal set; }
        public string DmaTradingApiUrl { get; internal set; }
        public string AddLiveAccUrl { get; internal set; }

        /// <summary>
        /// Leaves every property at null and logging at NullLogger.
        /// </summary>
        internal Urls()
        {
        }
        
        /// <summary>
        /// The two availability flags are read first because three of the later URLs depend on
        /// them; the remaining assignments do not depend on one another.
        /// </summary>
        internal Urls(INameValuePair<string>[] pairs, ILogger logger)
        {
            _logger = logger;

            // Any result other than true, including a missing flag if GetBool yields null,
            // disables the matching URL.
            var isFundamental = pairs.GetBool(FundamentalAvailableKey) == true;
            var isTechnical = pairs.GetBool(TechnicalAvailableKey) == true;
            AccountPagePattern = pairs.GetUrl(AccountPagePatternKey);
            // The title is read raw with Find rather than GetUrl; when the pair is missing, the
            // null-conditional gives null.
            AdvantageWebUrlTitle = pairs.Find(AdvantageWebAppNameKey)?.Value;
            AdvantageWebUrl = pairs.GetUrl(AdvantageWebUrlKey);
            MarketUrlPattern = pairs.GetUrl(MarketInfoUrlKey);
            TradeHistoryPattern = pairs.GetUrl(TradeHistoryUrlKey);
            TwoFactorAuthenticationPattern = pairs.GetUrl(TwoFactorAuthenticationUrlKey); 
            TermsAndConditionsUrl = pairs.GetUrl(TermsAndConditionsKey);
            ChangePasswordUrl = pairs.GetUrl(ChangePasswordKey);
            HelpUrl = pairs.GetUrl(HelpKey);
            FeedbackProcessUrl = pairs.GetUrl(FeedbackProcessUrlKey);
            OnlineChatUrl = pairs.GetUrl(OnlineChatUrlKey);
            // When the flag is not true, the URL is forced to null even if a value is configured.
            FundamentalUrl = isFundamental ? pairs.GetUrl(FundamentalUrlKey) : null;
            TechnicalUrl = isTechnical ? pairs.GetUrl(TechnicalUrlKey) : null;
            // The support forum is gated by the technical flag and has no flag of its own.
            TechnicalSupportForum = isTechnical ? pairs.GetUrl(TechnicalSupportForumKey) : null;
            Kids = GetKids(pairs);
            GettingStartedUrl = pairs.GetUrl(GettingStartedUrlKey);
            MyAccountPiiUrl = pairs.GetUrl(MyAccountPiiUrlKey);
            DmaWidgetPattern = pairs.GetUrlInfoPattern(DmaWidgetKey);
            TradingApiUrl = pairs.GetUrl(TradingApiUrlKey);
            LightStreamerUrl = pairs.GetUrl(LightStreamerUrlKey);
            DmaTradingApiUrl = pairs.GetUrl(DmaTradingApiUrlKey);
            // Generates the same ten research keys that Keys publishes, so the lookup and the list
            // stay in step.
            ResearchPatterns = pairs.GetUrlInfoPatterns(GetResearchUrlKeys()).ToArray();
            FaradayPatterns = pairs.GetUrlInfoPatterns(FaradayKeys).ToArray();
            RecogniaPatterns = pairs.GetUrlInfoPatterns(RecogniaKeys).ToArray();
            AutochartistPatterns = pairs.GetUrlInfoPatterns(AutochartistKeys).ToArray();
            AddLiveAccUrl = pairs.GetUrl(AddLiveAccUrlKey);
        }

        /// <summary>
        /// Passes every KID key through GetKid and filters out nulls, so one bad entry does not
        /// stop the rest. For example, if only SpreadFXKID and CFDFXKID have values, the result
        /// holds those two in KidsKeys order.
        /// </summary>
        private KeyInformationDocument[] GetKids(INameValuePair<string>[] pairs)
        {
            return KidsKeys.Select(e => GetKid(pairs, e)).Where(e => e != null).ToArray();
        }

        /// <summary>
        /// Returns null for a blank value. Otherwise it reads JSON such as {"Title":"T","Link":"L"}
        /// and passes the key as the document's third argument. Any exception, including malformed
        /// JSON or a JSON null that leaves linkInfo null, is logged as a warning and yields null.
        /// </summary>
        private KeyInformationDocument GetKid(INameValuePair<string>[] pairs, string key)
        {
            try
            {
                // With the default, a missing key and a blank value both take the early return
                // below.
                var value = pairs.GetValue(key, "");
                if (string.IsNullOrWhiteSpace(value))
                    return null;
                var linkInfo = JsonConvert.DeserializeObject<LinkInfo>(value);
                return new KeyInformationDocument(linkInfo.Link, linkInfo.Title, key);
            }
            catch (Exception exception)
            {
                _logger.Warning(exception);
            }
            return null;
        }

        /// <summary>
        /// Yields the keys lazily; Range(1, ResearchUrlCount) starts at 1, not 0.
        /// </summary>
        private static IEnumerable<string> GetResearchUrlKeys()
        {
            return Enumerable
                .Range(1, ResearchUrlCount)
                .Select(i => ResearchUrlMask + i);
        }
    }

    /// <summary>
    /// The shape a KID value's JSON is read into; Newtonsoft matches the Title and Link names
    /// case-insensitively by default.
    /// </summary>
    public class LinkInfo
    {
        public string Title { get; set; }

        public string Link { get; set; }
    }
}
