namespace ForexTrader.Services.AuthenticationServiceReference {
    using System;

    /// <summary>
    /// The time zone the user chose. Its fields are not read by this client; the serializer skips them.
    /// </summary>
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class UserTimeZone {
    }
}
