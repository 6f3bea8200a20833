/*
 * Maps a filter value for XmlSerializer in the filter namespace: text content plus an optional
 * modifier attribute.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The values a constraint matches, optionally negated.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public class Value
    {
        [XmlText]
        public string[] Text { get; set; }

        [XmlAttribute]
        public Modifier modifier { get; set; }

        /// <summary>
        /// XmlSerializer writes modifier only when this is true, so set it along with modifier.
        /// </summary>
        [XmlIgnore]
        public bool modifierSpecified { get; set; }
    }
}
