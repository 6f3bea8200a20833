/*
 * A required parameter sent as v; the factory passes in its constant protocol version.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ProtocolVersion : RequiredParameter
    {
        public ProtocolVersion(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "v"; }
        }
    }
}
