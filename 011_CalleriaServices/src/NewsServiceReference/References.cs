using System;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Calleria.Services.NewsServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1")]
    public enum StatusMsg
    {

        ACCESS_DENIED,

        INVALID_REQUEST,

        OK,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public enum Where
    {

        headline,

        body,

        both,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter")]
    public enum Modifier
    {

        @not,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public enum ST
    {

        Usable,

        Embargoed,

        Withheld,

        Canceled,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public enum TY
    {

        story,

        alert,

        both,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/HttpAndRKDToken", ConfigurationName = "NewsServiceReference.INews_1")]
    public interface INews_1
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/GetNewsTopics_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/GetNewsTopics_1_Reply")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AuthorizationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HL))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeadlineMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constraint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Warning[]))]
        GetNewsTopics_1_ResponseMessage GetNewsTopics_1(GetNewsTopics_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/GetNewsTopics_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/GetNewsTopics_1_Reply")]
        System.Threading.Tasks.Task<GetNewsTopics_1_ResponseMessage> GetNewsTopics_1Async(GetNewsTopics_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveHeadlineML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveHeadlineML_1_Reply")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AuthorizationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HL))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeadlineMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constraint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Warning[]))]
        RetrieveHeadlineML_1_ResponseMessage RetrieveHeadlineML_1(RetrieveHeadlineML_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveHeadlineML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveHeadlineML_1_Reply")]
        System.Threading.Tasks.Task<RetrieveHeadlineML_1_ResponseMessage> RetrieveHeadlineML_1Async(RetrieveHeadlineML_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveNewsML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveNewsML_1_Reply")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AuthorizationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HL))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeadlineMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constraint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Warning[]))]
        RetrieveNewsML_1_ResponseMessage RetrieveNewsML_1(RetrieveNewsML_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveNewsML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveNewsML_1_Reply")]
        System.Threading.Tasks.Task<RetrieveNewsML_1_ResponseMessage> RetrieveNewsML_1Async(RetrieveNewsML_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveStoryML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveStoryML_1_Reply")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CacheRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AuthorizationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HL))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HeadlineMLResponse))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constraint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(NewsRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Warning[]))]
        RetrieveStoryML_1_ResponseMessage RetrieveStoryML_1(RetrieveStoryML_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveStoryML_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1/RetrieveStoryML_1_Reply")]
        System.Threading.Tasks.Task<RetrieveStoryML_1_ResponseMessage> RetrieveStoryML_1Async(RetrieveStoryML_1_RequestMessage request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter", IncludeInSchema = false)]
    public enum ItemChoiceType
    {

        And,

        AndNot,

        Or,

        Value,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter", IncludeInSchema = false)]
    public enum ItemsChoiceType
    {

        And,

        AndNot,

        Or,

        Value,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter", IncludeInSchema = false)]
    public enum ItemChoiceType1
    {

        And,

        AndNot,

        FreeTextConstraint,

        MetaDataConstraint,

        Or,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter", IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {

        And,

        AndNot,

        FreeTextConstraint,

        MetaDataConstraint,

        Or,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
    public enum Warning
    {

        StaleResponse,

        FailedRevalidation,

        Disconnected,

        HeuristicExpiration,
    }
}

namespace Calleria.Services.TokenManagementServiceReference
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1")]
    public enum EffectiveUsernameTypeUserType
    {

        Calleria,

        Linked,

        Unmanaged,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
    public enum CacheStorage
    {

        Public,

        Private,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2053.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
    public enum Warning
    {

        StaleResponse,

        FailedRevalidation,

        Disconnected,

        HeuristicExpiration,
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/HttpsAndAnonymous", ConfigurationName = "TokenManagementServiceReference.ITokenManagement_1")]
    public interface ITokenManagement_1
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateImpersonatio" +
            "nToken_2", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateImpersonationToken_2" +
            "_Reply")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CreateImpersonationToken_2_ResponseMessage CreateImpersonationToken_2(CreateImpersonationToken_2_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateImpersonatio" +
            "nToken_2", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateImpersonationToken_2" +
            "_Reply")]
        System.Threading.Tasks.Task<CreateImpersonationToken_2_ResponseMessage> CreateImpersonationToken_2Async(CreateImpersonationToken_2_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateServiceToke" +
            "n_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateServiceToken_1_Rep" +
            "ly")]
        [System.ServiceModel.FaultContractAttribute(typeof(ClientErrorReference), Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1/Fault_1_Reply", Name = "ClientErrorReference", Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Faults_1")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CreateServiceToken_1_ResponseMessage CreateServiceToken_1(CreateServiceToken_1_RequestMessage request);


        [System.ServiceModel.OperationContractAttribute(Action = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateServiceToke" +
            "n_1", ReplyAction = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1/CreateServiceToken_1_Rep" +
            "ly")]
        System.Threading.Tasks.Task<CreateServiceToken_1_ResponseMessage> CreateServiceToken_1Async(CreateServiceToken_1_RequestMessage request);
    }
}
