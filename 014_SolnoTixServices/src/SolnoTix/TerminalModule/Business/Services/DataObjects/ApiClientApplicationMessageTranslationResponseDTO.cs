/*
 * Response contract wrapping an array of translation key/value pairs.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ApiClientApplicationMessageTranslationResponseDTO
    {
        public ApiClientApplicationMessageTranslationResponseDTO()
        {
            // Gives an empty array rather than null when a response built in code has no
            // translations added.
            TranslationKeyValuePairs = new ApiClientApplicationMessageTranslationDTO[0];
        }
        
        [DataMember]
        public ApiClientApplicationMessageTranslationDTO[] TranslationKeyValuePairs { get; set; }
    }
}
