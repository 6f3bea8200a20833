namespace ForexTrader.Services.AuthenticationServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum LoginRequestType {
        
        /// <remarks/>
        SwitchAccount,
        
        /// <remarks/>
        UserLogin,
        
        /// <remarks/>
        SSOLogin,
        
        /// <remarks/>
        SSOKey,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum AccountType {
        
        /// <remarks/>
        Meta,
        
        /// <remarks/>
        Prop,
        
        /// <remarks/>
        Tradency,
        
        /// <remarks/>
        SPEC,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum udProductType {
        
        /// <remarks/>
        CURRENCY,
        
        /// <remarks/>
        CFD,
        
        /// <remarks/>
        METALS,
        
        /// <remarks/>
        OIL,
        
        /// <remarks/>
        OTHERS,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.CyvaVia.com.WebServices", ConfigurationName="AuthenticationServiceReference.AuthenticationServiceSoap")]
    public interface AuthenticationServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/AuthenticateCredentials", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AuthenticateCredentialsResponse AuthenticateCredentials(AuthenticateCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/AuthenticateCredentialsWithBrandCode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AuthenticateCredentialsWithBrandCodeResponse AuthenticateCredentialsWithBrandCode(AuthenticateCredentialsWithBrandCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/AuthenticateLinkedAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AuthenticateLinkedAccountResponse AuthenticateLinkedAccount(AuthenticateLinkedAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetServerTime", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetServerTimeResponse GetServerTime(GetServerTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/SingleSignOn", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SingleSignOnResponse SingleSignOn(SingleSignOnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/AuthenticateWithDetails", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AuthenticateWithDetailsResponse AuthenticateWithDetails(AuthenticateWithDetailsRequest request);
    }
}
