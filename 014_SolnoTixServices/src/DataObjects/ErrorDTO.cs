using System;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Services.DataObjects
{
    /// <summary>
    /// A failed call: the fault the server sent back, or the exception the call ended with.
    /// </summary>
    [DataContract]
    public class ErrorDTO
    {
        /// <summary>
        /// The server's message.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The server's code of the error.
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Status of the reply; 1 when the server's message is meant for the user.
        /// </summary>
        [DataMember]
        public int StatusCode { get; set; }

        /// <summary>
        /// The exception the call failed with; not part of the contract.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public Exception Exception { get; set; }

        /// <summary>
        /// The text to show: the server's message, or else the exception's message.
        /// </summary>
        public string BuildMessage(ILocalizationRegistry localizationRegistry)
        {
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                return ErrorMessage;
            }

            return Exception?.Message ?? string.Empty;
        }

        /// <summary>
        /// Everything known about the error, for the log.
        /// </summary>
        public string BuildDetails()
        {
            var details = new StringBuilder();
            details.AppendFormat("ErrorCode: {0}, StatusCode: {1}", ErrorCode, StatusCode);
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                details.AppendLine().Append("ErrorMessage: ").Append(ErrorMessage);
            }

            if (Exception != null)
            {
                details.AppendLine().Append("Exception: ").Append(Exception);
            }

            return details.ToString();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return BuildDetails();
        }
    }
}
