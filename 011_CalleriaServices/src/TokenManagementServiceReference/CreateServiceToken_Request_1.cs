/*
 * Maps the service token request body for XmlSerializer, writing ApplicationID, Username and
 * Password as elements in that order in the TokenManagement_1 namespace.
 */
namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The credentials a service token is asked for with.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1")]
    [XmlRoot(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", IsNullable = false)]
    public class CreateServiceToken_Request_1
    {
        /// <summary>
        /// The Order values fix the element sequence; changing them changes the XML the service
        /// receives.
        /// </summary>
        [XmlElement(Order = 0)]
        public string ApplicationID { get; set; }

        [XmlElement(Order = 1)]
        public string Username { get; set; }

        /// <summary>
        /// A null value is left out of the XML rather than written empty.
        /// </summary>
        [XmlElement(Order = 2)]
        public string Password { get; set; }
    }
}
