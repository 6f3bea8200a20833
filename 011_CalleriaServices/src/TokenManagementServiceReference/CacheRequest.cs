namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The cache header of a request; the requests send its derived <see cref="PassThroughCacheRequest"/>.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(PassThroughCacheRequest))]
    [XmlType(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
    public class CacheRequest
    {    }
}
