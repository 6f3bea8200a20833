namespace GoogleAnalytics.Services.Parameters
{
    using System.Windows;

    /// <summary>
    /// <a href="https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#sr">API parameter instance</a>
    /// </summary>
    public class ScreenResolution : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenResolution"/> class.
        /// </summary>
        public ScreenResolution() : base(GetScreenResolution())
        {
        }

        /// <summary>
        /// Gets the screen resolution.
        /// </summary>
        private static string GetScreenResolution()
        {
            // Reads the primary screen in WPF device-independent units when the parameter is
            // built; for example, 1920 and 1080 give "1920x1080". On a scaled display these differ
            // from physical pixels.
            return
                string.Concat(
                    SystemParameters.PrimaryScreenWidth,
                    "x",
                    SystemParameters.PrimaryScreenHeight);
        }

        /// <summary>
        /// Gets the name of this parameter.
        /// </summary>
        public override string Name
        {
            get
            {
                return "sr";
            }
        }
    }
}
