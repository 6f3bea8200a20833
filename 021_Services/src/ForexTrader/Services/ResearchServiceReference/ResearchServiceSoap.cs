namespace ForexTrader.Services.ResearchServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum RSI70 {
        
        NULL,
        
        PlusOne,
        
        MinusOne,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum ResearchCategory {
        
        AnalystPick,
        
        CorrelationCorner,
        
        FundamentalUpdate,
        
        FXTechLab,
        
        IndicesInsider,
        
        InPrint,
        
        MarketUpdate,
        
        MorningUpdate,
        
        OilUpdate,
        
        ResearchNote,
        
        TechnicalUpdate,
        
        TheWeekAhead,
        
        WeeklyStrategy,
        
        NULL,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="www.CyvaVia.com.WebServices", ConfigurationName="ResearchServiceReference.ResearchServiceSoap")]
    public interface ResearchServiceSoap {
        
        // CODEGEN: Generating message contract since the operation GetRelatedPairs is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetRelatedPairs", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetRelatedPairsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRelatedPairsResponse GetRelatedPairs(GetRelatedPairsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetEconomicCalendar is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetEconomicCalendar", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetEconomicCalendarResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEconomicCalendarResponse GetEconomicCalendar(GetEconomicCalendarRequest request);
        
        // CODEGEN: Generating message contract since the operation GetEconomicCalendarByProduct is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetEconomicCalendarByProduct", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetEconomicCalendarByProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEconomicCalendarByProductResponse GetEconomicCalendarByProduct(GetEconomicCalendarByProductRequest request);
        
        // CODEGEN: Generating message contract since the operation GetEconomicCalendarForPeriod is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetEconomicCalendarForPeriod", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetEconomicCalendarForPeriodResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEconomicCalendarForPeriodResponse GetEconomicCalendarForPeriod(GetEconomicCalendarForPeriodRequest request);
        
        // CODEGEN: Generating message contract since the operation GetEconomicCalendarByProductForPeriod is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetEconomicCalendarByProductForPeriod", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetEconomicCalendarByProductForPeriodResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEconomicCalendarByProductForPeriodResponse GetEconomicCalendarByProductForPeriod(GetEconomicCalendarByProductForPeriodRequest request);
        
        // CODEGEN: Generating message contract since the operation GetEconomicCalendarByEventID is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetEconomicCalendarByEventID", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetEconomicCalendarByEventIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEconomicCalendarByEventIDResponse GetEconomicCalendarByEventID(GetEconomicCalendarByEventIDRequest request);
        
        // CODEGEN: Generating message contract since the operation GetForexInsider is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetForexInsider", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetForexInsiderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetForexInsiderResponse GetForexInsider(GetForexInsiderRequest request);
        
        // CODEGEN: Generating message contract since the operation GetForexInsiderForPeriod is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetForexInsiderForPeriod", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetForexInsiderForPeriodResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetForexInsiderForPeriodResponse GetForexInsiderForPeriod(GetForexInsiderForPeriodRequest request);
        
        // CODEGEN: Generating message contract since the operation GetNews is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetNews", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetNewsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNewsResponse GetNews(GetNewsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetNewsByProduct is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetNewsByProduct", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetNewsByProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNewsByProductResponse GetNewsByProduct(GetNewsByProductRequest request);
        
        // CODEGEN: Generating message contract since the operation GetNewsForPeriod is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetNewsForPeriod", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetNewsForPeriodResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNewsForPeriodResponse GetNewsForPeriod(GetNewsForPeriodRequest request);
        
        // CODEGEN: Generating message contract since the operation GetNewsByProductForPeriod is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetNewsByProductForPeriod", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetNewsByProductForPeriodResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNewsByProductForPeriodResponse GetNewsByProductForPeriod(GetNewsByProductForPeriodRequest request);
        
        // CODEGEN: Generating message contract since the operation GetMarginPipCalculator is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetMarginPipCalculator", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetMarginPipCalculatorResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetMarginPipCalculatorResponse GetMarginPipCalculator(GetMarginPipCalculatorRequest request);
        
        // CODEGEN: Generating message contract since the operation GetMarginPipCalculatorWithBaseCurrency is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetMarginPipCalculatorWithBaseCurrency", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetMarginPipCalculatorWithBaseCurrencyResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetMarginPipCalculatorWithBaseCurrencyResponse GetMarginPipCalculatorWithBaseCurrency(GetMarginPipCalculatorWithBaseCurrencyRequest request);
        
        // CODEGEN: Generating message contract since the operation GetPivotPoints is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetPivotPoints", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetPivotPointsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPivotPointsResponse GetPivotPoints(GetPivotPointsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetTechnicalAnalysis is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetTechnicalAnalysis", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetTechnicalAnalysisResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTechnicalAnalysisResponse GetTechnicalAnalysis(GetTechnicalAnalysisRequest request);
        
        // CODEGEN: Generating message contract since the operation GetTechnicalIndicators is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetTechnicalIndicators", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetTechnicalIndicatorsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTechnicalIndicatorsResponse GetTechnicalIndicators(GetTechnicalIndicatorsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetJapaneseCandleSticks is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetJapaneseCandleSticks", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetJapaneseCandleSticksResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetJapaneseCandleSticksResponse GetJapaneseCandleSticks(GetJapaneseCandleSticksRequest request);
        
        // CODEGEN: Generating message contract since the operation GetDefaultPairSettings is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetDefaultPairSettings", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetDefaultPairSettingsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDefaultPairSettingsResponse GetDefaultPairSettings(GetDefaultPairSettingsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAutoChartSession is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetAutoChartSession", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetAutoChartSessionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAutoChartSessionResponse GetAutoChartSession(GetAutoChartSessionRequest request);
        
        // CODEGEN: Generating message contract since the operation GetLatestResearch is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetLatestResearch", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetLatestResearchResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLatestResearchResponse GetLatestResearch(GetLatestResearchRequest request);
        
        // CODEGEN: Generating message contract since the operation GetTechnicalOutlook is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetTechnicalOutlook", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetTechnicalOutlookResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTechnicalOutlookResponse GetTechnicalOutlook(GetTechnicalOutlookRequest request);
        
        // CODEGEN: Generating message contract since the operation GetTweets is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/GetTweets", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/GetTweetsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTweetsResponse GetTweets(GetTweetsRequest request);
        
        // CODEGEN: Generating message contract since the operation StopAllTwitterServices is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="www.CyvaVia.com.WebServices/StopAllTwitterServices", ReplyAction="www.CyvaVia.com.WebServices/ResearchServiceSoap/StopAllTwitterServicesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        StopAllTwitterServicesResponse StopAllTwitterServices(StopAllTwitterServicesRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum ResearchType {
        
        MARKET_UPDATE,
        
        WEEK_AHEAD,
        
        WEEKLY_STRATEGY,
        
        NULL,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum SearchLanguage {
        
        ENGLISH,
        
        RUSSIAN,
        
        CHINESE,
        
        CHINESE_T,
        
        JAPANESE,
        
        GERMAN,
        
        ARABIC,
        
        TURKISH,
        
        SPANISH,
    }
}
