/*
 * Request contract naming the translation keys wanted, plus client application, culture and
 * account operator ids; the three ids are non-nullable and default to zero when unset.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ApiClientApplicationMessageTranslationRequestDTO
    {
        [DataMember]
        public string[] InterestedTranslationKeys { get; set; }
        [DataMember]
        public int ClientApplicationId { get; set; }
        [DataMember]
        public int CultureId { get; set; }
        [DataMember]
        public int AccountOperatorId { get; set; }
    }
}
