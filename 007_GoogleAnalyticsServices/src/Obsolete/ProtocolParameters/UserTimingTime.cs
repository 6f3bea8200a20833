/*
 * A required parameter sent as utt, holding the elapsed milliseconds converted to a string.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class UserTimingTime : RequiredParameter
    {
        public UserTimingTime(long value)
            : base(value.ToString())
        {
        }

        public override string Name
        {
            get { return "utt"; }
        }
    }
}
