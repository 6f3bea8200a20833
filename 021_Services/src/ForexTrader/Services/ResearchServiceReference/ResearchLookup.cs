namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// Which research GetLatestResearch looks up; no caller of this client sends one.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum ResearchLookup {

        NULL,
    }
}
