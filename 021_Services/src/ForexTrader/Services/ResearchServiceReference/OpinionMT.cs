namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// Filter on the medium-term opinion; this client only sends NULL (no filter).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum OpinionMT {

        NULL,
    }
}
