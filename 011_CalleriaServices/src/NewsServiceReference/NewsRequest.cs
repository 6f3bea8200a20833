namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A headline query: the filters and the most headlines to return.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    public class NewsRequest
    {
        [XmlElement("Filter", Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter", Order = 0)]
        public Filter[] Filter { get; set; }

        [XmlAttribute]
        public uint MaxCount { get; set; }
    }
}
