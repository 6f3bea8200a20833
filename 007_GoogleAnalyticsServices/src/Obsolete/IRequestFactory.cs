/*
 * Declares factories for screen view, event, exception and timing requests, plus log-in and
 * log-out event requests for a category; the client id is supplied separately through SetClientId
 * rather than passed to each getter.
 */
using GoogleAnalytics.Services.Enums;
using GoogleAnalytics.Services.Obsolete.Requests;

namespace GoogleAnalytics.Services.Obsolete
{
    public interface IRequestFactory
    {
		ScreenViewRequest GetScreenViewRequest(string screenName);

        EventRequest GetEventRequest(EventCategory category, string action, string label);

        ExceptionRequest GetExceptionRequest(string description, bool isFatal);

        TimingRequest GetTimingRequest(object timing, object timingCategory, long milliseconds);

        void SetClientId(string clientId);

        EventRequest GetLogInRequest(EventCategory system);

        EventRequest GetLogOutRequest(EventCategory system);
    }
}
