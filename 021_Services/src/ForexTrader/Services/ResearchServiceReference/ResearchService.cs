namespace ForexTrader.Services.ResearchServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum MM20 {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        MinusOne,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum MM2050 {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        MinusOne,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum MACDSL {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        MinusOne,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum MACD0 {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        MinusOne,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum Bollinger {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        MinusOne,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum DeltaST {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusFour,
        
        /// <remarks/>
        PlusThree,
        
        /// <remarks/>
        PlusTwo,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        Zero,
        
        /// <remarks/>
        MinusOne,
        
        /// <remarks/>
        MinusTwo,
        
        /// <remarks/>
        MinusThree,
        
        /// <remarks/>
        MinusFour,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum DeltaMT {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        PlusTwo,
        
        /// <remarks/>
        PlusOne,
        
        /// <remarks/>
        Zero,
        
        /// <remarks/>
        MinusOne,
        
        /// <remarks/>
        MinusTwo,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public enum JapaneseCandleSticks {
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        Bearish_Engulfing,
        
        /// <remarks/>
        Bullish_Engulfing,
        
        /// <remarks/>
        Dark_Cloud_Cover,
        
        /// <remarks/>
        Doji,
        
        /// <remarks/>
        Evening_Star,
        
        /// <remarks/>
        Hammer,
        
        /// <remarks/>
        Hanging_Man,
        
        /// <remarks/>
        Harami,
        
        /// <remarks/>
        Inverted_Hammer,
        
        /// <remarks/>
        Morning_Star,
        
        /// <remarks/>
        Piercing_Line,
        
        /// <remarks/>
        Shooting_Star,
        
        /// <remarks/>
        Tweezer_Bottom,
        
        /// <remarks/>
        Tweezer_Top,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ResearchServiceSoapClient : System.ServiceModel.ClientBase<ResearchServiceSoap>, ResearchServiceSoap {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResearchServiceSoapClient"/> class.
        /// </summary>
        public ResearchServiceSoapClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResearchServiceSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint name of the service endpoint</param>
        public ResearchServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResearchServiceSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint name of the service endpoint</param>
        /// <param name="remoteAddress">The remote address</param>
        public ResearchServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResearchServiceSoapClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint name of the service endpoint</param>
        /// <param name="remoteAddress">The remote address</param>
        public ResearchServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResearchServiceSoapClient"/> class.
        /// </summary>
        /// <param name="binding">The binding to be used to connect to the service</param>
        /// <param name="remoteAddress">The remote address</param>
        public ResearchServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRelatedPairsResponse ResearchServiceSoap.GetRelatedPairs(GetRelatedPairsRequest request) {
            return base.Channel.GetRelatedPairs(request);
        }
        
        public BlotterOfPair GetRelatedPairs(Authenticator Authenticator, string Token, string Pair) {
            GetRelatedPairsRequest inValue = new GetRelatedPairsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Pair = Pair;
            GetRelatedPairsResponse retVal = ((ResearchServiceSoap)(this)).GetRelatedPairs(inValue);
            return retVal.GetRelatedPairsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEconomicCalendarResponse ResearchServiceSoap.GetEconomicCalendar(GetEconomicCalendarRequest request) {
            return base.Channel.GetEconomicCalendar(request);
        }
        
        public BlotterOfEconodayResearch GetEconomicCalendar(Authenticator Authenticator, string Token, int MaxNumOfRecords) {
            GetEconomicCalendarRequest inValue = new GetEconomicCalendarRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetEconomicCalendarResponse retVal = ((ResearchServiceSoap)(this)).GetEconomicCalendar(inValue);
            return retVal.GetEconomicCalendarResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEconomicCalendarByProductResponse ResearchServiceSoap.GetEconomicCalendarByProduct(GetEconomicCalendarByProductRequest request) {
            return base.Channel.GetEconomicCalendarByProduct(request);
        }
        
        public BlotterOfEconodayResearch GetEconomicCalendarByProduct(Authenticator Authenticator, string Token, string Product, int MaxNumOfRecords) {
            GetEconomicCalendarByProductRequest inValue = new GetEconomicCalendarByProductRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Product = Product;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetEconomicCalendarByProductResponse retVal = ((ResearchServiceSoap)(this)).GetEconomicCalendarByProduct(inValue);
            return retVal.GetEconomicCalendarByProductResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEconomicCalendarForPeriodResponse ResearchServiceSoap.GetEconomicCalendarForPeriod(GetEconomicCalendarForPeriodRequest request) {
            return base.Channel.GetEconomicCalendarForPeriod(request);
        }
        
        public BlotterOfEconodayResearch GetEconomicCalendarForPeriod(Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            GetEconomicCalendarForPeriodRequest inValue = new GetEconomicCalendarForPeriodRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetEconomicCalendarForPeriodResponse retVal = ((ResearchServiceSoap)(this)).GetEconomicCalendarForPeriod(inValue);
            return retVal.GetEconomicCalendarForPeriodResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEconomicCalendarByProductForPeriodResponse ResearchServiceSoap.GetEconomicCalendarByProductForPeriod(GetEconomicCalendarByProductForPeriodRequest request) {
            return base.Channel.GetEconomicCalendarByProductForPeriod(request);
        }
        
        public BlotterOfEconodayResearch GetEconomicCalendarByProductForPeriod(Authenticator Authenticator, string Token, string Product, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            GetEconomicCalendarByProductForPeriodRequest inValue = new GetEconomicCalendarByProductForPeriodRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Product = Product;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetEconomicCalendarByProductForPeriodResponse retVal = ((ResearchServiceSoap)(this)).GetEconomicCalendarByProductForPeriod(inValue);
            return retVal.GetEconomicCalendarByProductForPeriodResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEconomicCalendarByEventIDResponse ResearchServiceSoap.GetEconomicCalendarByEventID(GetEconomicCalendarByEventIDRequest request) {
            return base.Channel.GetEconomicCalendarByEventID(request);
        }
        
        public BlotterOfEconodayResearch GetEconomicCalendarByEventID(Authenticator Authenticator, string Token, string EventID) {
            GetEconomicCalendarByEventIDRequest inValue = new GetEconomicCalendarByEventIDRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.EventID = EventID;
            GetEconomicCalendarByEventIDResponse retVal = ((ResearchServiceSoap)(this)).GetEconomicCalendarByEventID(inValue);
            return retVal.GetEconomicCalendarByEventIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetForexInsiderResponse ResearchServiceSoap.GetForexInsider(GetForexInsiderRequest request) {
            return base.Channel.GetForexInsider(request);
        }
        
        public BlotterOfForexInsider GetForexInsider(Authenticator Authenticator, string Token, int MaxNumOfRecords, string Language) {
            GetForexInsiderRequest inValue = new GetForexInsiderRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            inValue.Language = Language;
            GetForexInsiderResponse retVal = ((ResearchServiceSoap)(this)).GetForexInsider(inValue);
            return retVal.GetForexInsiderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetForexInsiderForPeriodResponse ResearchServiceSoap.GetForexInsiderForPeriod(GetForexInsiderForPeriodRequest request) {
            return base.Channel.GetForexInsiderForPeriod(request);
        }
        
        public BlotterOfForexInsider GetForexInsiderForPeriod(Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords, string Language) {
            GetForexInsiderForPeriodRequest inValue = new GetForexInsiderForPeriodRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            inValue.Language = Language;
            GetForexInsiderForPeriodResponse retVal = ((ResearchServiceSoap)(this)).GetForexInsiderForPeriod(inValue);
            return retVal.GetForexInsiderForPeriodResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewsResponse ResearchServiceSoap.GetNews(GetNewsRequest request) {
            return base.Channel.GetNews(request);
        }
        
        public BlotterOfNewsAnalysis GetNews(Authenticator Authenticator, string Token, int MaxNumOfRecords) {
            GetNewsRequest inValue = new GetNewsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetNewsResponse retVal = ((ResearchServiceSoap)(this)).GetNews(inValue);
            return retVal.GetNewsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewsByProductResponse ResearchServiceSoap.GetNewsByProduct(GetNewsByProductRequest request) {
            return base.Channel.GetNewsByProduct(request);
        }
        
        public BlotterOfNewsAnalysis GetNewsByProduct(Authenticator Authenticator, string Token, string Product, int MaxNumOfRecords) {
            GetNewsByProductRequest inValue = new GetNewsByProductRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Product = Product;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetNewsByProductResponse retVal = ((ResearchServiceSoap)(this)).GetNewsByProduct(inValue);
            return retVal.GetNewsByProductResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewsForPeriodResponse ResearchServiceSoap.GetNewsForPeriod(GetNewsForPeriodRequest request) {
            return base.Channel.GetNewsForPeriod(request);
        }
        
        public BlotterOfNewsAnalysis GetNewsForPeriod(Authenticator Authenticator, string Token, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            GetNewsForPeriodRequest inValue = new GetNewsForPeriodRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetNewsForPeriodResponse retVal = ((ResearchServiceSoap)(this)).GetNewsForPeriod(inValue);
            return retVal.GetNewsForPeriodResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewsByProductForPeriodResponse ResearchServiceSoap.GetNewsByProductForPeriod(GetNewsByProductForPeriodRequest request) {
            return base.Channel.GetNewsByProductForPeriod(request);
        }
        
        public BlotterOfNewsAnalysis GetNewsByProductForPeriod(Authenticator Authenticator, string Token, string Product, System.DateTime startDate, System.DateTime endDate, int MaxNumOfRecords) {
            GetNewsByProductForPeriodRequest inValue = new GetNewsByProductForPeriodRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Product = Product;
            inValue.startDate = startDate;
            inValue.endDate = endDate;
            inValue.MaxNumOfRecords = MaxNumOfRecords;
            GetNewsByProductForPeriodResponse retVal = ((ResearchServiceSoap)(this)).GetNewsByProductForPeriod(inValue);
            return retVal.GetNewsByProductForPeriodResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMarginPipCalculatorResponse ResearchServiceSoap.GetMarginPipCalculator(GetMarginPipCalculatorRequest request) {
            return base.Channel.GetMarginPipCalculator(request);
        }
        
        public BlotterOfMyAccountRates GetMarginPipCalculator(Authenticator Authenticator, string Token) {
            GetMarginPipCalculatorRequest inValue = new GetMarginPipCalculatorRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            GetMarginPipCalculatorResponse retVal = ((ResearchServiceSoap)(this)).GetMarginPipCalculator(inValue);
            return retVal.GetMarginPipCalculatorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMarginPipCalculatorWithBaseCurrencyResponse ResearchServiceSoap.GetMarginPipCalculatorWithBaseCurrency(GetMarginPipCalculatorWithBaseCurrencyRequest request) {
            return base.Channel.GetMarginPipCalculatorWithBaseCurrency(request);
        }
        
        public BlotterOfMyAccountRates GetMarginPipCalculatorWithBaseCurrency(Authenticator Authenticator, string Token, string baseCurrency) {
            GetMarginPipCalculatorWithBaseCurrencyRequest inValue = new GetMarginPipCalculatorWithBaseCurrencyRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.baseCurrency = baseCurrency;
            GetMarginPipCalculatorWithBaseCurrencyResponse retVal = ((ResearchServiceSoap)(this)).GetMarginPipCalculatorWithBaseCurrency(inValue);
            return retVal.GetMarginPipCalculatorWithBaseCurrencyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPivotPointsResponse ResearchServiceSoap.GetPivotPoints(GetPivotPointsRequest request) {
            return base.Channel.GetPivotPoints(request);
        }
        
        public BlotterOfPivotPoints GetPivotPoints(Authenticator Authenticator, string Token) {
            GetPivotPointsRequest inValue = new GetPivotPointsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            GetPivotPointsResponse retVal = ((ResearchServiceSoap)(this)).GetPivotPoints(inValue);
            return retVal.GetPivotPointsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTechnicalAnalysisResponse ResearchServiceSoap.GetTechnicalAnalysis(GetTechnicalAnalysisRequest request) {
            return base.Channel.GetTechnicalAnalysis(request);
        }
        
        public BlotterOfTechnicalAnalysis GetTechnicalAnalysis(Authenticator Authenticator, string Token, string Quote, Opinion opinionST, DeltaST deltaST, OpinionMT opinionMT, DeltaMT deltaMT) {
            GetTechnicalAnalysisRequest inValue = new GetTechnicalAnalysisRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Quote = Quote;
            inValue.opinionST = opinionST;
            inValue.deltaST = deltaST;
            inValue.opinionMT = opinionMT;
            inValue.deltaMT = deltaMT;
            GetTechnicalAnalysisResponse retVal = ((ResearchServiceSoap)(this)).GetTechnicalAnalysis(inValue);
            return retVal.GetTechnicalAnalysisResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTechnicalIndicatorsResponse ResearchServiceSoap.GetTechnicalIndicators(GetTechnicalIndicatorsRequest request) {
            return base.Channel.GetTechnicalIndicators(request);
        }
        
        public BlotterOfTechnicalIndicator GetTechnicalIndicators(Authenticator Authenticator, string Token, string Quote, MM20 MM20, MM50 MM50, MM2050 MM20_50, MACDSL MACDSL, MACD0 MACD0, Bollinger Bollinger, RSI70 RSI70, RSI30 RSI30) {
            GetTechnicalIndicatorsRequest inValue = new GetTechnicalIndicatorsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Quote = Quote;
            inValue.MM20 = MM20;
            inValue.MM50 = MM50;
            inValue.MM20_50 = MM20_50;
            inValue.MACDSL = MACDSL;
            inValue.MACD0 = MACD0;
            inValue.Bollinger = Bollinger;
            inValue.RSI70 = RSI70;
            inValue.RSI30 = RSI30;
            GetTechnicalIndicatorsResponse retVal = ((ResearchServiceSoap)(this)).GetTechnicalIndicators(inValue);
            return retVal.GetTechnicalIndicatorsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetJapaneseCandleSticksResponse ResearchServiceSoap.GetJapaneseCandleSticks(GetJapaneseCandleSticksRequest request) {
            return base.Channel.GetJapaneseCandleSticks(request);
        }
        
        public BlotterOfCandleSticks GetJapaneseCandleSticks(Authenticator Authenticator, string Token, string Quote, JapaneseCandleSticks Candlestick, Opinion Opinion) {
            GetJapaneseCandleSticksRequest inValue = new GetJapaneseCandleSticksRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Quote = Quote;
            inValue.Candlestick = Candlestick;
            inValue.Opinion = Opinion;
            GetJapaneseCandleSticksResponse retVal = ((ResearchServiceSoap)(this)).GetJapaneseCandleSticks(inValue);
            return retVal.GetJapaneseCandleSticksResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDefaultPairSettingsResponse ResearchServiceSoap.GetDefaultPairSettings(GetDefaultPairSettingsRequest request) {
            return base.Channel.GetDefaultPairSettings(request);
        }
        
        public BlotterOfMyAccountRates GetDefaultPairSettings(Authenticator Authenticator, string Token, string BasePair) {
            GetDefaultPairSettingsRequest inValue = new GetDefaultPairSettingsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.BasePair = BasePair;
            GetDefaultPairSettingsResponse retVal = ((ResearchServiceSoap)(this)).GetDefaultPairSettings(inValue);
            return retVal.GetDefaultPairSettingsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAutoChartSessionResponse ResearchServiceSoap.GetAutoChartSession(GetAutoChartSessionRequest request) {
            return base.Channel.GetAutoChartSession(request);
        }
        
        public BlotterOfAutoCharting GetAutoChartSession(Authenticator Authenticator, string Token) {
            GetAutoChartSessionRequest inValue = new GetAutoChartSessionRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            GetAutoChartSessionResponse retVal = ((ResearchServiceSoap)(this)).GetAutoChartSession(inValue);
            return retVal.GetAutoChartSessionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLatestResearchResponse ResearchServiceSoap.GetLatestResearch(GetLatestResearchRequest request) {
            return base.Channel.GetLatestResearch(request);
        }
        
        public BlotterOfCMSResearch GetLatestResearch(Authenticator Authenticator, string Token, ResearchLookup iLookup) {
            GetLatestResearchRequest inValue = new GetLatestResearchRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.iLookup = iLookup;
            GetLatestResearchResponse retVal = ((ResearchServiceSoap)(this)).GetLatestResearch(inValue);
            return retVal.GetLatestResearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTechnicalOutlookResponse ResearchServiceSoap.GetTechnicalOutlook(GetTechnicalOutlookRequest request) {
            return base.Channel.GetTechnicalOutlook(request);
        }
        
        public BlotterOfTechnicalOutlook GetTechnicalOutlook(Authenticator Authenticator, string Token, SearchLanguage searchLanguage) {
            GetTechnicalOutlookRequest inValue = new GetTechnicalOutlookRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.searchLanguage = searchLanguage;
            GetTechnicalOutlookResponse retVal = ((ResearchServiceSoap)(this)).GetTechnicalOutlook(inValue);
            return retVal.GetTechnicalOutlookResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTweetsResponse ResearchServiceSoap.GetTweets(GetTweetsRequest request) {
            return base.Channel.GetTweets(request);
        }
        
        public BlotterOfTweetsEntity GetTweets(Authenticator Authenticator, string Token, string Language) {
            GetTweetsRequest inValue = new GetTweetsRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            inValue.Language = Language;
            GetTweetsResponse retVal = ((ResearchServiceSoap)(this)).GetTweets(inValue);
            return retVal.GetTweetsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StopAllTwitterServicesResponse ResearchServiceSoap.StopAllTwitterServices(StopAllTwitterServicesRequest request) {
            return base.Channel.StopAllTwitterServices(request);
        }
        
        public string StopAllTwitterServices(Authenticator Authenticator, string Token) {
            StopAllTwitterServicesRequest inValue = new StopAllTwitterServicesRequest();
            inValue.Authenticator = Authenticator;
            inValue.Token = Token;
            StopAllTwitterServicesResponse retVal = ((ResearchServiceSoap)(this)).StopAllTwitterServices(inValue);
            return retVal.StopAllTwitterServicesResult;
        }
    }
}
