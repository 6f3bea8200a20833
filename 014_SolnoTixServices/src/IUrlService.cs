/*
 * Supplies UrlInfo values for the client's external links, one getter per link plus one keyed by
 * market id. Research links come as a ResearcUrlInfo array, and three Has flags pair with the
 * technical, fundamental and support-forum getters.
 */
using IxneDor.Core;

namespace SolnoTix.Services
{
	public interface IUrlService
	{
		bool HasTechnicalUrl { get; }
		
		bool HasTechnicalSupportForumUrl { get; }

		UrlInfo GetTechnicalUrl();

		bool HasFundamentalUrl { get; }

		UrlInfo GetFundamentalUrl();

		UrlInfo GetTechnicalSupportForumUrl();

		UrlInfo GetMarketInfoUrl(int marketId);

		UrlInfo GetTradeHistoryUrl();

		UrlInfo GetTermsAndConditionsUrl();

		UrlInfo GetChangePasswordUrl();

		UrlInfo GetUpdateDetailsUrl();

		UrlInfo GetFundingUrl();

		UrlInfo GetWithdrawalUrl();

		UrlInfo GetViewStatementsUrl();

		UrlInfo GetAdvantageWebUrl();

		UrlInfo GetHelpUrl();

		UrlInfo GetOnlineChatUrl();

		ResearcUrlInfo[] GetResearchUrls();
	}
}
