/*
 * An optional parameter sent as sr. Its value is read at construction from the primary screen's
 * width and height joined by x, for example 1920x1080, and the factory creates a new one for each
 * request.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    using System.Windows;

    public class ScreenResolution : Parameter
    {
        public ScreenResolution()
            : base(GetScreenResolution())
        {
        }

        private static string GetScreenResolution()
        {
            return SystemParameters.PrimaryScreenWidth + "x" + SystemParameters.PrimaryScreenHeight;
        }

        public override string Name
        {
            get { return "sr"; }
        }       
    }
}
