/*
 * Common serialized shape for lookup entries: an id, a description, a display position, an
 * optional translation id with its text, and active and allowed flags, which subclasses such as
 * the culture lookup extend.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiLookupDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int DisplayOrder { get; set; }

        [DataMember]
        public int? TranslationTextId { get; set; }

        [DataMember]
        public string TranslationText { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsAllowed { get; set; }
    }
}
