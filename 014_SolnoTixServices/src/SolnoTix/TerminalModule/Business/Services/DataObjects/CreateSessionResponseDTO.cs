/*
 * Session-creation response returning a session string and a flag saying whether a password change
 * is required.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class CreateSessionResponseDTO
    {
        [DataMember]
        public string Session { get; set; }

        [DataMember]
        public bool PasswordChangeRequired { get; set; }
    }
}
