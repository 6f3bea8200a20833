/*
 * Returns the Guid ticket produced when an API token is verified.
 */
using System;
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiTokenVerificationResponseDTO
    {
        [DataMember]
        public Guid VerificationTicket { get; set; }
    }
}
