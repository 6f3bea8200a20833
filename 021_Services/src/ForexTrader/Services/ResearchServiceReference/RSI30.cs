namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// Filter on the RSI against the 30 level.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum RSI30 {

        NULL,

        PlusOne,

        MinusOne,
    }
}
