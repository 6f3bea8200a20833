namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A cache header asking the server to answer from the source, not from its cache.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
    public class PassThroughCacheRequest : CacheRequest
    {    }
}
