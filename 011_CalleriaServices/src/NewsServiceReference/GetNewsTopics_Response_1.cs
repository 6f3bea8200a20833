namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The body of a GetNewsTopics reply; this client reads nothing from it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    [XmlRoot(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1", IsNullable = false)]
    public class GetNewsTopics_Response_1
    {    }
}
