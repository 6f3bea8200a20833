/*
 * Holds the application configuration read from XML, with a static Default that the Initialize
 * overloads set and other code, such as the service module, reads. It also serves IColorProvider
 * from its two color sets.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using IxneDor.Helpers;
using GALVENO.Services;
using SolnoTix.Services.Interfaces;

namespace SolnoTix.Services
{
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
	public sealed class Config : IConfiguration, IColorProvider
	{
	    public const string ForexBrandGroup = "FOREX";

		/// <summary>
		/// Stays null until one of the Initialize overloads runs.
		/// </summary>
		public static IConfiguration Default { get; private set; }

	    public string Title { get; set; }

	    public string Branch { get; set; }

	    public string Brand { get; set; }

	    public string BrandGroup { get; set; }

	    public string AppKey { get; set; }

	    public ConfigLinks Links { get; set; }

	    public string FakeVersion { get; set; }

	    public MarginLiveConfig MarginLive { get; set; }

	    public bool ResetPasswordEnabled { get; set; }

	    public string ResetPasswordTheme { get; set; }

	    public bool IsDebugMode { get; set; }

	    public string DefaultLanguage { get; set; }

	    public string LoginResourceKey { get; set; }

	    public string HtmlPageTheme { get; set; }

	    public CiColors Colors { get; set; }

		/// <summary>
		/// Excluded from XML serialization, so the file can't change it.
		/// </summary>
		[XmlIgnore]
		public ForexJpCiColors ForexJpColors { get; set; }

		public string HockeyAppId { get; set; }

		public string GoogleAnalyticsTrackingId { get; set; }

		public string DefaultWorkspace { get; set; }

		public Config()
	    {
	        Colors = new CiColors();
			ForexJpColors = new ForexJpCiColors();
			ResetPasswordTheme = "ci";
	    }

		public static Config Create(string configXml)
	    {
	        return TypeSerializer<Config>.FromXmlString(configXml);
	    }

		public void SaveToFile(string fileName)
	    {
			TypeSerializer<Config>.ToXmlFile(fileName, this);
	    }

		public override string ToString()
		{
			return Title;
		}
		
		/// <summary>
		/// The comparison ignores case, so a BrandGroup of "forex" or "Forex" counts, and a null
		/// BrandGroup gives false.
		/// </summary>
		public bool IsForexBrand => string.Equals(ForexBrandGroup, BrandGroup, StringComparison.OrdinalIgnoreCase);


		/// <summary>
		/// Parses the XML and replaces Default, so a second call discards the first configuration.
		/// </summary>
		public static IConfiguration Initialize(string configXml)
		{
			Default = Create(configXml);
			return Default;
		}

		/// <summary>
		/// Keeps the given instance as Default without copying; a null argument clears Default.
		/// </summary>
		public static IConfiguration Initialize(Config config)
		{
			Default = config;
			return config;
		}

		#region Implementation of IColorProvider

		/// <summary>
		/// These explicit members read Colors and ForexJpColors on each call, so later changes to
		/// those objects show through.
		/// </summary>
		string IColorProvider.PriceUpColor => Colors.PriceUpColor;

		string IColorProvider.PriceDownColor => Colors.PriceDownColor;

		string IColorProvider.ForexJPUpColor => ForexJpColors.PriceUpColor;

		string IColorProvider.ForexJPDownColor => ForexJpColors.PriceDownColor;

		#endregion
	}
}
