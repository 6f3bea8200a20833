/*
 * Request carrying the translation keys the caller wants, together with the client application,
 * culture and account operator ids sent alongside them.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ApiClientApplicationMessageTranslationRequestDTO
    {
        [DataMember()]
        public string[] InterestedTranslationKeys { get; set; }

        [DataMember()]
        public int ClientApplicationId { get; set; }

        [DataMember()]
        public int CultureId { get; set; }

        [DataMember()]
        public int AccountOperatorId { get; set; }
    }
}
