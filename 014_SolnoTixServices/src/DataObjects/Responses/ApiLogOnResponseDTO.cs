/*
 * Holds the logon result in two shapes with the same members. ApiLogOnResponseDTO gives its named
 * members camel-case wire names, and ApiLogOnResponseDTO2FA gives them Pascal-case names.
 * AdditionalInfo and UserType have no explicit name and keep their property names in both. Members
 * marked IsRequired false may be absent from a payload and then keep their defaults: false, null
 * or zero.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ApiLogOnResponseDTO
    {
        [DataMember(Name = "session")]
        public string Session { get; set; }

        [DataMember(Name = "passwordChangeRequired")]
        public bool PasswordChangeRequired{ get; set; }

        [DataMember(IsRequired=false, Name="allowedAccountOperator")]
        public bool AllowedAccountOperator { get; set; }

        [DataMember(Name = "statusCode")]
        public int StatusCode{ get; set; }

        [DataMember(IsRequired = false)]
        public Dictionary<string, string> AdditionalInfo { get; set; }

        [DataMember(Name = "is2FAEnabled", IsRequired = false)]
        public bool Is2FaEnabled { get; set; }

        [DataMember(Name = "twoFAToken", IsRequired = false)]
        public string TwoFaToken { get; set; }

        [DataMember(Name = "additional2FAMethods", IsRequired = false)]
        public Api2FaLogOnResponseDTO[] Additional2FaMethods { get; set; }

        /// <summary>
        /// No explicit name, so it serializes as UserType in both classes.
        /// </summary>
        [DataMember]
        public AuthenticationUserType UserType { get; set; }
    }

    /// <summary>
    /// Same members as ApiLogOnResponseDTO, but each explicit wire name starts with a capital
    /// letter, for payloads whose keys use that casing.
    /// </summary>
    [DataContract]
    public class ApiLogOnResponseDTO2FA
    {
        [DataMember(Name = "Session")]
        public string Session { get; set; }

        [DataMember(Name = "PasswordChangeRequired")]
        public bool PasswordChangeRequired { get; set; }

        [DataMember(IsRequired = false, Name = "AllowedAccountOperator")]
        public bool AllowedAccountOperator { get; set; }

        [DataMember(Name = "StatusCode")]
        public int StatusCode { get; set; }

        [DataMember(IsRequired = false)]
        public Dictionary<string, string> AdditionalInfo { get; set; }

        [DataMember(Name = "Is2FAEnabled", IsRequired = false)]
        public bool Is2FaEnabled { get; set; }

        [DataMember(Name = "TwoFAToken", IsRequired = false)]
        public string TwoFaToken { get; set; }

        [DataMember(Name = "Additional2FAMethods", IsRequired = false)]
        public Api2FaLogOnResponseDTO[] Additional2FaMethods { get; set; }

        [DataMember]
        public AuthenticationUserType UserType { get; set; }
    }
}
