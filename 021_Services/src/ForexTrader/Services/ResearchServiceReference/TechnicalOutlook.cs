namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// A technical outlook. The client reads the items as a whole; their fields are not used here, and the
    /// serializer skips the elements it has no member for.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class TechnicalOutlook {
    }
}
