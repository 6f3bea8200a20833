/*
 * Source of UrlInfo links. Four getters pair with a Has property, and CreateUrl pairs with
 * CanCreateUrl.
 */
using System;
using IxneDor.Core;

namespace SolnoTix.Services.Info
{
	public interface IUrlService
	{
		bool HasPerformanceAnalyticUrl { get; }
		UrlInfo GetPerformanceAnalyticUrl();
		bool HasTechnicalUrl { get; }
		bool HasTechnicalSupportForumUrl { get; }
		UrlInfo GetTechnicalUrl();
		bool HasFundamentalUrl { get; }
		UrlInfo GetFundamentalUrl();
		UrlInfo GetTechnicalSupportForumUrl();
		UrlInfo GetMarketInfoUrl(int marketId, string name);
		UrlInfo GetHelpUrl();
		UrlInfo[] GetResearchUrls();
		UrlInfo[] GetFaradayUrls();
		/// <summary>
		/// The Recognia and Autochartist lists return factories that build each link when invoked;
		/// the other lists return built items.
		/// </summary>
		Func<UrlInfo>[] GetRecogniaUrls();
		Func<UrlInfo>[] GetAutochartistUrls();
		UrlInfo GetGettingStartedUrl();
		UrlInfo GetMyAccountPiiUrl();
		UrlInfo GetDmaWidgetUrl();
		UrlInfo CreateUrl(UrlType urlType);
		bool CanCreateUrl(UrlType urlType);
	}

	/// <summary>
	/// Selects the link that CreateUrl builds; AdvantageWeb is zero.
	/// </summary>
	public enum UrlType
	{
		AdvantageWeb,
		ChangePassword,
		TermsAndConditions,
		OnlineChat,
		Funding,
		TradeHistory,
		TwoFactorAuthentication,
		UpdateDetails,
		ViewStatements,
		Withdrawal,
		AddLiveAcc
	}
}
