/*
 * A constraint restricted to one metadata class of the news, holding a nested constraint or a
 * value.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A constraint on a metadata class of the news (topics, companies, language ...).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public class MetaDataConstraint
    {
        /// <summary>
        /// The element written follows ItemElementName: And, AndNot or Or for a nested Constraint,
        /// Value for a Value.
        /// </summary>
        [XmlElement("And", typeof(Constraint)), XmlElement("AndNot", typeof(Constraint)), XmlElement("Or", typeof(Constraint)), XmlElement("Value", typeof(Value)), XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <summary>
        /// Not serialized; it must agree with Item's type.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }

        /// <summary>
        /// The verbatim identifier is needed because class is a keyword; the XML attribute is still
        /// named class.
        /// </summary>
        [XmlAttribute]
        public string @class { get; set; }
    }
}
