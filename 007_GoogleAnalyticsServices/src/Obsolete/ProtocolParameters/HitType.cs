/*
 * A required parameter sent as t. Its value is the hit type enum's name lowercased with the
 * current culture, so ScreenView becomes screenview.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    using System.Globalization;

    using GoogleAnalytics.Services.Enums;

    public class HitType : RequiredParameter
    {
        public HitType(GoogleAnalytics.Services.Enums.HitType value)
            : base(value.ToString().ToLower(CultureInfo.CurrentCulture))
        {
        }

        public override string Name
        {
            get
            {
                return "t";
            }
        }
    }
}
