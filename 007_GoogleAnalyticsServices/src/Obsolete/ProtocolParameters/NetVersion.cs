/*
 * An optional parameter sent as cd2; the login request fills it with the distinct framework
 * versions joined by commas.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class NetVersion : Parameter
    {
        public NetVersion(string value)
            : base(value)
        {           
        }

        public override string Name
        {
            get { return "cd2"; }
        }       
    }
}
