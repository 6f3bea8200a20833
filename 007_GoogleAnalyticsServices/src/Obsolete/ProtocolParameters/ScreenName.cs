/*
 * An optional parameter sent as cd, holding the screen name given to a screen view request.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ScreenName : Parameter
    {
        public ScreenName(string value)
            : base(value)
        {           
        }

        public override string Name
        {
            get { return "cd"; }
        }       
    }
}
