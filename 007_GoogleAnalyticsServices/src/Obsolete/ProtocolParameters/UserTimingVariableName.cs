/*
 * A required parameter sent as utv. It takes ToString of the given object, so a null object throws
 * at construction.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class UserTimingVariableName : RequiredParameter
    {
        public UserTimingVariableName(object value)
            : base(value.ToString())
        {
        }

        public override string Name
        {
            get { return "utv"; }
        }
    }
}
