/*
 * Reports whether a password change request changed the password.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ChangePasswordResponseDTO
    {
        [DataMember]
        public bool IsPasswordChanged { get; set; }
    }
}
