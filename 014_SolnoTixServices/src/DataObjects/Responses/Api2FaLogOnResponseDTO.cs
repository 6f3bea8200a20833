/*
 * Describes one additional 2FA contact offered at logon: its contact id, category id and value,
 * under lowercase member names.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class Api2FaLogOnResponseDTO
    {
        [DataMember(Name = "contactId")]
        public int ContactId { get; set; }

        [DataMember(Name = "contactCategoryId")]
        public int ContactCategoryId { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
