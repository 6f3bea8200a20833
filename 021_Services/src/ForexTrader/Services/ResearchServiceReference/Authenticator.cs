namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// The SOAP header that identifies the calling application to the research service.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class Authenticator {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password { get; set; }
    }
}
