/*
 * Categories an event can be filed under: system, user action or trading.
 */
namespace GoogleAnalytics.Services.Enums
{
    public enum EventCategory
    {
        System,
        UserAction,
        Trading
    }
}
