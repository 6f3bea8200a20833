/*
 * Read-only brand configuration that extends the color provider with language, titles, keys,
 * links, themes and color sets. IsDebugMode is the only settable member.
 */
namespace SolnoTix.Services.Interfaces
{
	public interface IConfiguration : GALVENO.Services.IColorProvider
	{
		bool IsForexBrand { get; }
		bool IsDebugMode { get; set; }
		string DefaultLanguage { get; }
		string Title { get; }
		string FakeVersion { get; }
		string AppKey { get; }
		/// <summary>
		/// Demo and live server addresses of the brand.
		/// </summary>
		ConfigLinks Links { get; }
		string Branch { get; }
		string Brand { get; }
		string BrandGroup { get; }
		string ResetPasswordTheme { get; }
		string HtmlPageTheme { get; }
		string HockeyAppId { get; }
		bool ResetPasswordEnabled { get; }
		string LoginResourceKey { get; }
		string DefaultWorkspace { get; }
		string GoogleAnalyticsTrackingId { get; }
		/// <summary>
		/// Nested configuration objects; the two color sets are separate types with separate
		/// properties.
		/// </summary>
		MarginLiveConfig MarginLive { get; }
		CiColors Colors { get; }
		ForexJpCiColors ForexJpColors { get; }
	}
}
