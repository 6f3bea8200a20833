/*
 * Response with one flag telling whether the session was logged out.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class SessionDeletionResponseDTO
    {
        [DataMember()]
        public Boolean LoggedOut { get; set; }
    }
}
