namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The reply of a RetrieveNewsML call; this client reads nothing from it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    public class NewsMLResponse
    {    }
}
