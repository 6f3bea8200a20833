/*
 * Starts a busy indicator with a message text and an integer interval.
 */
namespace SolnoTix.UI.Business
{
    public interface IBusyIndicator
    {
        void Start(string text, int interval);
    }
}
