/*
 * The body of a RetrieveHeadlineML reply, listing the headlines found.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The headlines a RetrieveHeadlineML call found.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public class HeadlineMLResponse
    {
        /// <summary>
        /// Each headline is an HL element; IsNullable false means null entries are left out rather
        /// than written as nil.
        /// </summary>
        [XmlArray(Order = 0), XmlArrayItem("HL", IsNullable = false)]
        public HeadlineMLTypeHL[] HEADLINEML { get; set; }
    }
}
