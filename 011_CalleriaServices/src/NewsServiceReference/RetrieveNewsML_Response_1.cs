/*
 * Maps the RetrieveNewsML reply body for XmlSerializer as one NewsMLResponse element in the News_1
 * namespace.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The body of a RetrieveNewsML reply.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    [XmlRoot(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1", IsNullable = false)]
    public class RetrieveNewsML_Response_1
    {
        /// <summary>
        /// XmlSerializer leaves this null when the element is missing from the reply.
        /// </summary>
        [XmlElement(Order = 0)]
        public NewsMLResponse NewsMLResponse { get; set; }
    }
}
