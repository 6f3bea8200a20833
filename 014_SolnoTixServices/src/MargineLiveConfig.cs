/*
 * Plain settings holder with a Title and an AppKey string.
 */
namespace SolnoTix.Services
{
    public class MargineLiveConfig
    {
        public string Title { get; set; }
        public string AppKey { get; set; }
    }
}
