/*
 * Loads server settings by asking the translation service for every key that
 * ServerSettings.GetAllKeys lists, in the culture given by CultureId. The name/value pairs come
 * back unchanged. CultureId must be set before the request runs, and every instance has an
 * AttempCount of 6.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.Settings;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Core;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;
    using IxneDor.Logging;

    public class GetServerSettingsRequest : SecuredRequest<INameValuePair<string>[]>
    {
        public int CultureId { get; set; }

        public GetServerSettingsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            AttempCount = 6;
        }

        protected override INameValuePair<string>[] InvokeService(IFenvaRexService client)
        {
            // Settings travel as translation entries. Naming the whole key set at once means a
            // single call covers all of it, instead of one call per key.
            var getTranslationKeyValuePairsResponseDTO = client.GetClientApplicationMessageTranslation(new ApiClientApplicationMessageTranslationRequestDTO
                                                                                                  {
                                                                                                      InterestedTranslationKeys = ServerSettings.GetAllKeys(),
                                                                                                      CultureId = CultureId
                                                                                                  });
            return getTranslationKeyValuePairsResponseDTO.TranslationKeyValuePairs;
        }
    }
}
