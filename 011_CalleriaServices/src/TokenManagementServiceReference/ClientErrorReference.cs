namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The fault the service sends for a bad call.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
    public class ClientErrorReference
    {
        [XmlElement(Order = 0)]
        public string Reference { get; set; }
    }
}
