namespace Calleria.Services.TokenManagementServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The body of a CreateImpersonationToken call; this client makes none.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1")]
    [XmlRoot(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", IsNullable = false)]
    public class CreateImpersonationToken_Request_2
    {    }
}
