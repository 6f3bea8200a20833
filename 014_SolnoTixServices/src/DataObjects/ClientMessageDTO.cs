/*
 * Data contract for a message shown to a client, with priority, headline, body and a mandatory
 * flag, serialized under lower-case member names.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ClientMessageDTO
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "priority")]
        public int Priority { get; set; }

        [DataMember(Name = "headline")]
        public string Headline { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        [DataMember(Name = "isMandatory")]
        public bool IsMandatory { get; set; }

        /// <summary>
        /// The wire name is imageUrl although the property is named ImageUri.
        /// </summary>
        [DataMember(Name = "imageUrl")]
        public string ImageUri { get; set; }
    }
}
