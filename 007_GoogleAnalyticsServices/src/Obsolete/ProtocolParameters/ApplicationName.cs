/*
 * A required hit parameter sent as an; the factory fills it with the application title.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ApplicationName : RequiredParameter
    {
        public ApplicationName(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "an"; }
        }
    }
}
