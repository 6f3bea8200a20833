/*
 * Serializes a translated message as a Key and Value pair, and exposes Key as the name-value
 * interface's Name, so reading or writing Name goes to Key.
 */
using System.Runtime.Serialization;
using IxneDor.Core;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public sealed class ApiClientApplicationMessageTranslationDTO : INameValuePair<string>
    {
        [DataMember]
        public string Key { get; set; }

        string INameValuePair<string>.Name
        {
            get { return Key; }
            set { Key = value; }
        }

        [DataMember]
        public string Value { get; set; }

        public override string ToString()
        {
            // Falls back to the type name when Key is null.
            return Key ?? base.ToString();
        }
    }
}
