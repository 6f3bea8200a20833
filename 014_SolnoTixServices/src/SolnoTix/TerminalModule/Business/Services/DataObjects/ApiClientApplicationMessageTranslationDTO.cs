/*
 * Key/value translation contract that also satisfies INameValuePair<string>, whose Name maps onto
 * Key.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;
    
    using IxneDor.Core;
    
    [DataContract]
    public class ApiClientApplicationMessageTranslationDTO: INameValuePair<string>
    {
        [DataMember]
        public string Key { get; set; }
        /// <summary>
        /// Explicit implementation, reachable only through the interface; reads and writes go
        /// straight to Key, so Name has no storage of its own.
        /// </summary>
        string INameValuePair<string>.Name { get { return Key; } set { Key = value; } }

        [DataMember]
        public string Value { get; set; }

        public override string ToString()
        {
            // Falls back to object.ToString, the type name, when Key is null.
            return Key ?? base.ToString();
        }
    }
}
