/*
 * Kinds of hit: screen view, event, exception and timing.
 */
namespace GoogleAnalytics.Services.Enums
{
    public enum HitType
    {
        ScreenView,
        Event,
        Exception,
        Timing
    }
}
