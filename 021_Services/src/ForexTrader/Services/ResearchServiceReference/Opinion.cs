namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// Filter on the short-term opinion; this client only sends NULL (no filter).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum Opinion {

        NULL,
    }
}
