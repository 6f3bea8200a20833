/*
 * Fetches the auto-chart session from the research SOAP service, passing the authenticator's
 * instance and token, and returns only the first entry of the output.
 */
using System.Linq;
using IxneDor.Logging;
using ForexTrader.Services.ResearchServiceReference;

namespace ForexTrader.Services.Requests
{
    public class GetAutoChartSessionRequest : ResearchRequestBase<AutoCharting>
    {
        public GetAutoChartSessionRequest(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }


        protected override AutoCharting InvokeService(ResearchServiceSoapClient client)
        {
            // FirstOrDefault gives the type's default, which is null for a class, when Output is
            // empty, instead of throwing.
            return client.GetAutoChartSession(Authenticator.Instance, Authenticator.Token).Output.FirstOrDefault();
        }
    }
}
