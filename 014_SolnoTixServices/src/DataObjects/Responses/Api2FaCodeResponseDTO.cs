/*
 * Carries a single UTC time, ScheduledUtc, returned for a 2FA code request.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class Api2FaCodeResponseDTO
    {
        [DataMember]
        public DateTime ScheduledUtc { get; set; }
    }
}
