/*
 * An optional parameter sent as ul; the factory fills it from the current localization provider's
 * language.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class UserLanguage : Parameter
    {
        public UserLanguage(string value)
            : base(value)
        {           
        }

        public override string Name
        {
            get { return "ul"; }
        }       
    }
}
