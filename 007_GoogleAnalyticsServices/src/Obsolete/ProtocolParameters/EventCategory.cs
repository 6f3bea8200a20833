/*
 * An optional parameter sent as ec; event requests fill it with the category enum's name.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class EventCategory : Parameter
    {
        public EventCategory(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "ec"; }
        }
    }
}
