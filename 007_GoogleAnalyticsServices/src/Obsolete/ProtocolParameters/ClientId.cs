/*
 * A required parameter sent as cid; a request with an empty value fails validation and is not
 * sent.
 */
namespace GoogleAnalytics.Services.Obsolete.ProtocolParameters
{
    public class ClientId : RequiredParameter
    {
        public ClientId(string value)
            : base(value)
        {           
        }

        public override string Name
        {
            get { return "cid"; }
        }
    }
}
