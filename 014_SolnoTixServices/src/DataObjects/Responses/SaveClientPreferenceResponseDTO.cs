/*
 * Reports whether saving a client preference succeeded.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class SaveClientPreferenceResponseDTO
    {
        [DataMember]
        public bool Successful { get; set; }
    }
}
