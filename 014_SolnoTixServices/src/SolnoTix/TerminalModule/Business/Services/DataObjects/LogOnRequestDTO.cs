/*
 * Log-on request carrying user name and password along with the calling application's key, version
 * and free-form comments; all five are plain strings.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class LogOnRequestDTO
    {        
        [DataMember]
        public string UserName { get; set; }
        
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string AppKey { get; set; }

        [DataMember]
        public string AppVersion { get; set; }

        [DataMember]
        public string AppComments { get; set; }
    }
}
