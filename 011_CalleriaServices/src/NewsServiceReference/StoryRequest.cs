namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The ids of the stories to retrieve.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    public class StoryRequest
    {
        [XmlElement("StoryId", Order = 0)]
        public string[] StoryId { get; set; }
    }
}
