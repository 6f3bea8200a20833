/*
 * Retrieves technical analysis records from the research service, passing the authenticator's
 * instance and token.
 */
using IxneDor.Logging;
using ForexTrader.Services.ResearchServiceReference;

namespace ForexTrader.Services.Requests
{
    public class GetTechnicalAnalysisRequest : ResearchRequestBase<TechnicalAnalysis[]>
    {
        public GetTechnicalAnalysisRequest(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }


        protected override TechnicalAnalysis[] InvokeService(ResearchServiceSoapClient client)
        {
            // Passes an empty string and the NULL member of each opinion and delta enum, and
            // returns Output unchanged.
            return client.GetTechnicalAnalysis(Authenticator.Instance, Authenticator.Token, string.Empty,
                                               Opinion.NULL, DeltaST.NULL, OpinionMT.NULL, DeltaMT.NULL).Output;
        }
    }
}
