namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// Filter on the price against its 50-period moving average.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum MM50 {

        NULL,

        PlusOne,

        MinusOne,
    }
}
