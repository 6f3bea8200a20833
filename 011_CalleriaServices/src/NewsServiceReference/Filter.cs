namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// One news filter: a constraint, or an operator joining several (Item), with its element name.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public class Filter
    {
        [XmlElement("And", typeof(FilterOperator)), XmlElement("AndNot", typeof(FilterOperator)), XmlElement("Or", typeof(FilterOperator)), XmlElement("FreeTextConstraint", typeof(Constraint)), XmlElement("MetaDataConstraint", typeof(MetaDataConstraint)), XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get; set; }
    }
}
