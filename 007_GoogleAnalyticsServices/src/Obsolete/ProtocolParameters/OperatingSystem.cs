/*
 * An optional parameter sent as cd1; the login request fills it with the Windows version,
 * architecture and service pack, separated by spaces.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class OperatingSystem : Parameter
    {
        public OperatingSystem(string value)
            : base(value)
        {           
        }

        public override string Name
        {
            get { return "cd1"; }
        }       
    }
}
