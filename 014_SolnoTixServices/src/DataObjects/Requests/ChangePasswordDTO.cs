/*
 * Request carrying a user name with its current password and new password, all as plain strings.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class ChangePasswordDTO
    {
        [DataMember()]
        public string Password { get; set; }

        [DataMember()]
        public string NewPassword { get; set; }

        [DataMember()]
        public string UserName { get; set; }
    }
}
