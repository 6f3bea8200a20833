namespace GoogleAnalytics.Services.Requests
{
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Queues.Requests;
    using GoogleAnalytics.Services.Enums;

    /// <summary>
    /// Factory for Google Analytics requests
    /// </summary>
    public interface IRequestFactory
    {
        /// <summary>
        /// Gets the screen view request.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        /// <returns></returns>
        ScreenViewRequest GetScreenViewRequest(string screenName);

        /// <summary>
        /// Gets the event request.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="action">The action.</param>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        EventRequest GetEventRequest(EventCategories category, string action, string label);

        /// <summary>
        /// Gets the exception request.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        ExceptionRequest GetExceptionRequest(string description);

        /// <summary>
        /// Gets the timing request.
        /// </summary>
        /// <param name="timing">The timing.</param>
        /// <param name="miliseconds">The miliseconds.</param>
        /// <returns>Request for timings</returns>
        TimingRequest GetTimingRequest(object timing, long miliseconds);

        /// <summary>
        /// Sets the client id.
        /// </summary>
        string ClientId { set; }

        /// <summary>
        /// Gets the log in request (Session start).
        /// </summary>
        /// <param name="system">The category.</param>
        /// <returns></returns>
        EventRequest GetLogInRequest(EventCategories system);

        /// <summary>
        /// Gets the log out request (Session end).
        /// </summary>
        /// <param name="system">The category.</param>
        /// <returns></returns>
        EventRequest GetLogOutRequest(EventCategories system);
    }
}
