namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A news headline: story id, headline text, release time and story text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public class HL
    {
        [XmlElement(Order = 0)]
        public string ID { get; set; }

        [XmlElement(Order = 1)]
        public DateTime RT { get; set; }

        [XmlElement(Order = 2)]
        public string HT { get; set; }

        [XmlElement(Order = 3)]
        public string TE { get; set; }
    }
}
