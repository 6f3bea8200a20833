namespace ForexTrader.Services.ResearchServiceReference {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    
    [MessageContractAttribute(WrapperName="GetRelatedPairs", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetRelatedPairsRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Pair;
        
        public GetRelatedPairsRequest() {
        }
        
        public GetRelatedPairsRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string Pair) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Pair = Pair;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendar", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public int MaxNumOfRecords;
        
        public GetEconomicCalendarRequest() {
        }
        
        public GetEconomicCalendarRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByProduct", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarByProductRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Product;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public int MaxNumOfRecords;
        
        public GetEconomicCalendarByProductRequest() {
        }
        
        public GetEconomicCalendarByProductRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string Product, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Product = Product;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByProductResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarByProductResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public ForexTrader.Services.ResearchServiceReference.BlotterOfEconodayResearch GetEconomicCalendarByProductResult;
        
        public GetEconomicCalendarByProductResponse() {
        }
        
        public GetEconomicCalendarByProductResponse(ForexTrader.Services.ResearchServiceReference.BlotterOfEconodayResearch GetEconomicCalendarByProductResult) {
            this.GetEconomicCalendarByProductResult = GetEconomicCalendarByProductResult;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarForPeriod", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarForPeriodRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public System.DateTime startDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public System.DateTime endDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public int MaxNumOfRecords;
        
        public GetEconomicCalendarForPeriodRequest() {
        }
        
        public GetEconomicCalendarForPeriodRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.startDate = startDate;
            this.endDate = endDate;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarForPeriodResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarForPeriodResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public ForexTrader.Services.ResearchServiceReference.BlotterOfEconodayResearch GetEconomicCalendarForPeriodResult;
        
        public GetEconomicCalendarForPeriodResponse() {
        }
        
        public GetEconomicCalendarForPeriodResponse(ForexTrader.Services.ResearchServiceReference.BlotterOfEconodayResearch GetEconomicCalendarForPeriodResult) {
            this.GetEconomicCalendarForPeriodResult = GetEconomicCalendarForPeriodResult;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByProductForPeriod", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarByProductForPeriodRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Product;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public System.DateTime startDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public System.DateTime endDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=4)]
        public int MaxNumOfRecords;
        
        public GetEconomicCalendarByProductForPeriodRequest() {
        }
        
        public GetEconomicCalendarByProductForPeriodRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string Product, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Product = Product;
            this.startDate = startDate;
            this.endDate = endDate;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByEventID", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetEconomicCalendarByEventIDRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string EventID;
        
        public GetEconomicCalendarByEventIDRequest() {
        }
        
        public GetEconomicCalendarByEventIDRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string EventID) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.EventID = EventID;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetForexInsider", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetForexInsiderRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public int MaxNumOfRecords;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public string Language;
        
        public GetForexInsiderRequest() {
        }
        
        public GetForexInsiderRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, int MaxNumOfRecords, string Language) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.MaxNumOfRecords = MaxNumOfRecords;
            this.Language = Language;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetForexInsiderResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetForexInsiderResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public ForexTrader.Services.ResearchServiceReference.BlotterOfForexInsider GetForexInsiderResult;
        
        public GetForexInsiderResponse() {
        }
        
        public GetForexInsiderResponse(ForexTrader.Services.ResearchServiceReference.BlotterOfForexInsider GetForexInsiderResult) {
            this.GetForexInsiderResult = GetForexInsiderResult;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetForexInsiderForPeriod", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetForexInsiderForPeriodRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public System.DateTime startDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public System.DateTime endDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public int MaxNumOfRecords;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=4)]
        public string Language;
        
        public GetForexInsiderForPeriodRequest() {
        }
        
        public GetForexInsiderForPeriodRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords, string Language) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.startDate = startDate;
            this.endDate = endDate;
            this.MaxNumOfRecords = MaxNumOfRecords;
            this.Language = Language;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetForexInsiderForPeriodResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetForexInsiderForPeriodResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public ForexTrader.Services.ResearchServiceReference.BlotterOfForexInsider GetForexInsiderForPeriodResult;
        
        public GetForexInsiderForPeriodResponse() {
        }
        
        public GetForexInsiderForPeriodResponse(ForexTrader.Services.ResearchServiceReference.BlotterOfForexInsider GetForexInsiderForPeriodResult) {
            this.GetForexInsiderForPeriodResult = GetForexInsiderForPeriodResult;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetNews", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetNewsRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public int MaxNumOfRecords;
        
        public GetNewsRequest() {
        }
        
        public GetNewsRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetNewsByProduct", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetNewsByProductRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Product;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public int MaxNumOfRecords;
        
        public GetNewsByProductRequest() {
        }
        
        public GetNewsByProductRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string Product, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Product = Product;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetNewsForPeriod", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetNewsForPeriodRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public System.DateTime startDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public System.DateTime endDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public int MaxNumOfRecords;
        
        public GetNewsForPeriodRequest() {
        }
        
        public GetNewsForPeriodRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.startDate = startDate;
            this.endDate = endDate;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetNewsByProductForPeriod", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetNewsByProductForPeriodRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Product;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public System.DateTime startDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public System.DateTime endDate;
        
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=4)]
        public int MaxNumOfRecords;
        
        public GetNewsByProductForPeriodRequest() {
        }
        
        public GetNewsByProductForPeriodRequest(ForexTrader.Services.ResearchServiceReference.Authenticator Authenticator, string Token, string Product, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Product = Product;
            this.startDate = startDate;
            this.endDate = endDate;
            this.MaxNumOfRecords = MaxNumOfRecords;
        }
    }
    
    [MessageContractAttribute(WrapperName="GetNewsByProductForPeriodResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetNewsByProductForPeriodResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public ForexTrader.Services.ResearchServiceReference.BlotterOfNewsAnalysis GetNewsByProductForPeriodResult;
        
        public GetNewsByProductForPeriodResponse() {
        }
        
        public GetNewsByProductForPeriodResponse(ForexTrader.Services.ResearchServiceReference.BlotterOfNewsAnalysis GetNewsByProductForPeriodResult) {
            this.GetNewsByProductForPeriodResult = GetNewsByProductForPeriodResult;
        }
    }
}
