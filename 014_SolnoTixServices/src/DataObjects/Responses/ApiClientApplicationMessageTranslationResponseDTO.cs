/*
 * Carries message translation entries and starts with an empty array, so an instance built in code
 * and never filled still has a non-null list.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiClientApplicationMessageTranslationResponseDTO
    {
        public ApiClientApplicationMessageTranslationResponseDTO()
        {
            TranslationKeyValuePairs = new ApiClientApplicationMessageTranslationDTO[0];
        }

        [DataMember]
        public ApiClientApplicationMessageTranslationDTO[] TranslationKeyValuePairs { get; set; }
    }
}
