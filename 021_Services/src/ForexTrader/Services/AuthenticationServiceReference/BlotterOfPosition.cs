namespace ForexTrader.Services.AuthenticationServiceReference {
    using System;

    /// <summary>
    /// The open positions part of a detailed login reply: whether it could be read, and the error. The
    /// items themselves are not read by this client; the serializer skips them.
    /// </summary>
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class BlotterOfPosition {

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message { get; set; }
    }
}
