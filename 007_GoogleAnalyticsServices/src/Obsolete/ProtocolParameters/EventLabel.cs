/*
 * An optional parameter sent as el; event requests add it only when a label is given.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class EventLabel : Parameter
    {
        public EventLabel(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "el"; }
        }
    }
}
