/*
 * An And, AndNot or Or node of a news filter, whose children can be further operators or
 * constraints.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// And, AndNot or Or over several constraints (Items), with their element names.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public class FilterOperator
    {
        /// <summary>
        /// Items and ItemsElementName are parallel arrays: the name at index i picks the element
        /// written for Items[i], so both need the same length.
        /// </summary>
        [XmlElement("And", typeof(FilterOperator)), XmlElement("AndNot", typeof(FilterOperator)), XmlElement("Or", typeof(FilterOperator)), XmlElement("FreeTextConstraint", typeof(Constraint)), XmlElement("MetaDataConstraint", typeof(MetaDataConstraint)), XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// Kept out of the XML; it only steers element names.
        /// </summary>
        [XmlElement("ItemsElementName"), XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName { get; set; }
    }
}
