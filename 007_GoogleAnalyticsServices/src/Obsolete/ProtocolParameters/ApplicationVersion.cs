/*
 * A required parameter sent as av; the factory fills it with the application's full version text.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ApplicationVersion : RequiredParameter
    {
        public ApplicationVersion(string value)
            : base(value)
        {
        }

        public override string Name
        {
            get { return "av"; }
        }
    }
}
