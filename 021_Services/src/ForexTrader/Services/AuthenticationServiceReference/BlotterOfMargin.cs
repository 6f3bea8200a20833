namespace ForexTrader.Services.AuthenticationServiceReference {
    using System;

    /// <summary>
    /// The margin part of a detailed login reply: whether it could be read, and the error. The
    /// items themselves are not read by this client; the serializer skips them.
    /// </summary>
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class BlotterOfMargin {

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message { get; set; }
    }
}
