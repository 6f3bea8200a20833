/*
 * Holds API and LS URL strings, one pair for demo use and one for live.
 */
namespace SolnoTix.Services
{
    public class ConfigLinks
    {
        public string DemoAPIUrl { get; set; }
        public string DemoLSUrl { get; set; }
        public string LiveAPIUrl { get; set; }
        public string LiveLSUrl { get; set; }
    }
}
