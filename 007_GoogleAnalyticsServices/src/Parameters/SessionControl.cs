namespace GoogleAnalytics.Services.Parameters
{
    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#sc">API parameter instance</a>
    /// </summary>
    public class SessionControl : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionControl"/> class.
        /// </summary>
        /// <param name="isStart">if set to <c>true</c> [is start].</param>
        public SessionControl(bool isStart) : base(isStart ? "start" : "end")
        {
        }

        public override string Name
        {
            get
            {
                // "start" on login and "end" on logout mark the session boundaries.
                return "sc";
            }
        }
    }
}
