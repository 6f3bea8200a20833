namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A headline as the HeadlineML and StoryML replies carry it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public class HeadlineMLTypeHL : HL
    {    }
}
