/*
 * Maps the token reply body for XmlSerializer: an Expiration element followed by a Token element.
 */
namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A service token and when it expires.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1")]
    [XmlRoot(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", IsNullable = false)]
    public class CreateToken_Response
    {
        /// <summary>
        /// DateTime is a value type, so a reply without this element leaves DateTime.MinValue
        /// rather than null.
        /// </summary>
        [XmlElement(Order = 0)]
        public DateTime Expiration { get; set; }

        [XmlElement(Order = 1)]
        public string Token { get; set; }
    }
}
