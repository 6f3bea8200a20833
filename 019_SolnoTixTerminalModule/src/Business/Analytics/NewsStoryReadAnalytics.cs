/*
 * Records a news story being read, with a label supplied by the caller, under the news-component
 * category on the news screen.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class NewsStoryReadAnalytics : EventAnalytics
    {
        public NewsStoryReadAnalytics(string label) : base("News Story Read", label, AnalyticsCategory.NewsComponent, AnalyticsScreen.News)
        {
        }
    }
}
