/*
 * Holds regulatory flags and the client account creation date; IsMiFidRegulator is serialized
 * under the name IsMiFIDRegulator.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class RegulatoryDTO
    {
        [DataMember(Name = "IsMiFIDRegulator")]
        public bool IsMiFidRegulator { get; set; }

        [DataMember]
        public bool IsPiisProvided { get; set; }

        [DataMember]
        public DateTime ClientAccountCreationDate { get; set; }
    }
}
