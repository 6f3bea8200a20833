/*
 * A required parameter sent as utc. It holds ToString of the given object, so a null object throws
 * at construction.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class UserTimingCategory : RequiredParameter
    {
        public UserTimingCategory(object value)
            : base(value.ToString())
        {
        }

        public override string Name
        {
            get { return "utc"; }
        }
    }
}
