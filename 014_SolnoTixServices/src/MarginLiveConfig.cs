/*
 * Settings group held in Config.MarginLive: a title, app key and HockeyAppId.
 */
namespace SolnoTix.Services
{
	public class MarginLiveConfig
	{
		public string Title { get; set; }

		public string AppKey { get; set; }

		public string HockeyAppId { get; set; }
	}
}
