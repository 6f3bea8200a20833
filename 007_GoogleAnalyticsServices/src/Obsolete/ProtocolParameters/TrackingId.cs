/*
 * A required parameter sent as tid; the factory passes in its constant tracking id.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class TrackingId : RequiredParameter
    {
        public TrackingId(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "tid"; }
        }
    }
}
