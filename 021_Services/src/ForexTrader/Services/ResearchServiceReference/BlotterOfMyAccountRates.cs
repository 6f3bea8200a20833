namespace ForexTrader.Services.ResearchServiceReference {
    using System;

    /// <summary>
    /// A reply of the research service: the MyAccountRates items, whether the call succeeded, and the error.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class BlotterOfMyAccountRates {

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public MyAccountRates[] Output { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message { get; set; }
    }
}
