namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The authorization header: the application id and its service token.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Common_1")]
    public class AuthorizationType
    {
        [XmlElement(Order = 0)]
        public string ApplicationID { get; set; }

        [XmlElement(Order = 1)]
        public string Token { get; set; }
    }
}
