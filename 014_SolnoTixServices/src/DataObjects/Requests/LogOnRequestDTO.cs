/*
 * Log-on request with a user name and password plus the calling application's key, version and
 * comments, all strings. String and string name the same type here.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract()]
    public class LogOnRequestDTO
    {
        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string Password { get; set; }

        [DataMember()]
        public String AppKey { get; set; }

        [DataMember()]
        public String AppVersion { get; set; }

        [DataMember()]
        public String AppComments { get; set; }
    }
}
