namespace ForexTrader.Services.AuthenticationServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class ProductSetting : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string productField;
        
        private string marginFactorField;
        
        private string notationField;
        
        private string counterProductField;
        
        private string contractProductField;
        
        private string tradeSizeField;
        
        private string orderSizeField;
        
        private string defaultTradeLotsField;
        
        private string defaultOrderLotsField;
        
        private string maxTradeLotsField;
        
        private string maxOrderLotsField;
        
        private string cancelOrderPipsField;
        
        private string maxOrderPipsField;
        
        private string pipDifferenceField;
        
        private bool activeField;
        
        private string orderField;
        
        private bool subscribedField;
        
        private bool quickPairField;
        
        private string maxPositionField;
        
        private string decimalPlacesField;
        
        private string aliasNameField;
        
        private string descriptionField;
        
        private string boldIndexField;
        
        private string superScriptIndexField;
        
        private string contractExpiryDescriptionField;
        
        private string dailyClosureExpiryTimeDescriptionField;
        
        private string unitsPerLotDescriptionField;
        
        private string minimumTickDescriptionField;
        
        private string orderPipsAwayField;
        
        private udProductType typeField;
        
        private udProductType productGroupField;
        
        private string minimumToleranceField;
        
        private string toleranceField;
        
        private bool isOnWatchListField;
        
        private bool isPopularMarketField;
        
        private string popularMarketOrderField;
        
        private string watchlistSortOrderField;
        
        private string dealBoxSortOrderField;
        
        private string minimumTickValueField;
        
        private string underlyingExchangeField;
        
        private string contactValueDescriptionField;
        
        private string tickValueField;
        
        private string productDisplayTreeField;
        
        private string tradingHoursField;
        
        private string expirationDateField;
        
        private string underlyingExchangeMonthField;
        
        private string expirationDateTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
                this.RaisePropertyChanged("Product");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MarginFactor {
            get {
                return this.marginFactorField;
            }
            set {
                this.marginFactorField = value;
                this.RaisePropertyChanged("MarginFactor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Notation {
            get {
                return this.notationField;
            }
            set {
                this.notationField = value;
                this.RaisePropertyChanged("Notation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CounterProduct {
            get {
                return this.counterProductField;
            }
            set {
                this.counterProductField = value;
                this.RaisePropertyChanged("CounterProduct");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ContractProduct {
            get {
                return this.contractProductField;
            }
            set {
                this.contractProductField = value;
                this.RaisePropertyChanged("ContractProduct");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string TradeSize {
            get {
                return this.tradeSizeField;
            }
            set {
                this.tradeSizeField = value;
                this.RaisePropertyChanged("TradeSize");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string OrderSize {
            get {
                return this.orderSizeField;
            }
            set {
                this.orderSizeField = value;
                this.RaisePropertyChanged("OrderSize");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string DefaultTradeLots {
            get {
                return this.defaultTradeLotsField;
            }
            set {
                this.defaultTradeLotsField = value;
                this.RaisePropertyChanged("DefaultTradeLots");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string DefaultOrderLots {
            get {
                return this.defaultOrderLotsField;
            }
            set {
                this.defaultOrderLotsField = value;
                this.RaisePropertyChanged("DefaultOrderLots");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string MaxTradeLots {
            get {
                return this.maxTradeLotsField;
            }
            set {
                this.maxTradeLotsField = value;
                this.RaisePropertyChanged("MaxTradeLots");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string MaxOrderLots {
            get {
                return this.maxOrderLotsField;
            }
            set {
                this.maxOrderLotsField = value;
                this.RaisePropertyChanged("MaxOrderLots");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string CancelOrderPips {
            get {
                return this.cancelOrderPipsField;
            }
            set {
                this.cancelOrderPipsField = value;
                this.RaisePropertyChanged("CancelOrderPips");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string MaxOrderPips {
            get {
                return this.maxOrderPipsField;
            }
            set {
                this.maxOrderPipsField = value;
                this.RaisePropertyChanged("MaxOrderPips");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string PipDifference {
            get {
                return this.pipDifferenceField;
            }
            set {
                this.pipDifferenceField = value;
                this.RaisePropertyChanged("PipDifference");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
                this.RaisePropertyChanged("Active");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
                this.RaisePropertyChanged("Order");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool Subscribed {
            get {
                return this.subscribedField;
            }
            set {
                this.subscribedField = value;
                this.RaisePropertyChanged("Subscribed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool QuickPair {
            get {
                return this.quickPairField;
            }
            set {
                this.quickPairField = value;
                this.RaisePropertyChanged("QuickPair");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string MaxPosition {
            get {
                return this.maxPositionField;
            }
            set {
                this.maxPositionField = value;
                this.RaisePropertyChanged("MaxPosition");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
                this.RaisePropertyChanged("DecimalPlaces");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string AliasName {
            get {
                return this.aliasNameField;
            }
            set {
                this.aliasNameField = value;
                this.RaisePropertyChanged("AliasName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string BoldIndex {
            get {
                return this.boldIndexField;
            }
            set {
                this.boldIndexField = value;
                this.RaisePropertyChanged("BoldIndex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string SuperScriptIndex {
            get {
                return this.superScriptIndexField;
            }
            set {
                this.superScriptIndexField = value;
                this.RaisePropertyChanged("SuperScriptIndex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string ContractExpiryDescription {
            get {
                return this.contractExpiryDescriptionField;
            }
            set {
                this.contractExpiryDescriptionField = value;
                this.RaisePropertyChanged("ContractExpiryDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string DailyClosureExpiryTimeDescription {
            get {
                return this.dailyClosureExpiryTimeDescriptionField;
            }
            set {
                this.dailyClosureExpiryTimeDescriptionField = value;
                this.RaisePropertyChanged("DailyClosureExpiryTimeDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string UnitsPerLotDescription {
            get {
                return this.unitsPerLotDescriptionField;
            }
            set {
                this.unitsPerLotDescriptionField = value;
                this.RaisePropertyChanged("UnitsPerLotDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string MinimumTickDescription {
            get {
                return this.minimumTickDescriptionField;
            }
            set {
                this.minimumTickDescriptionField = value;
                this.RaisePropertyChanged("MinimumTickDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string OrderPipsAway {
            get {
                return this.orderPipsAwayField;
            }
            set {
                this.orderPipsAwayField = value;
                this.RaisePropertyChanged("OrderPipsAway");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public udProductType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public udProductType ProductGroup {
            get {
                return this.productGroupField;
            }
            set {
                this.productGroupField = value;
                this.RaisePropertyChanged("ProductGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string MinimumTolerance {
            get {
                return this.minimumToleranceField;
            }
            set {
                this.minimumToleranceField = value;
                this.RaisePropertyChanged("MinimumTolerance");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Tolerance {
            get {
                return this.toleranceField;
            }
            set {
                this.toleranceField = value;
                this.RaisePropertyChanged("Tolerance");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public bool IsOnWatchList {
            get {
                return this.isOnWatchListField;
            }
            set {
                this.isOnWatchListField = value;
                this.RaisePropertyChanged("IsOnWatchList");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public bool IsPopularMarket {
            get {
                return this.isPopularMarketField;
            }
            set {
                this.isPopularMarketField = value;
                this.RaisePropertyChanged("IsPopularMarket");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string PopularMarketOrder {
            get {
                return this.popularMarketOrderField;
            }
            set {
                this.popularMarketOrderField = value;
                this.RaisePropertyChanged("PopularMarketOrder");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string WatchlistSortOrder {
            get {
                return this.watchlistSortOrderField;
            }
            set {
                this.watchlistSortOrderField = value;
                this.RaisePropertyChanged("WatchlistSortOrder");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string DealBoxSortOrder {
            get {
                return this.dealBoxSortOrderField;
            }
            set {
                this.dealBoxSortOrderField = value;
                this.RaisePropertyChanged("DealBoxSortOrder");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string MinimumTickValue {
            get {
                return this.minimumTickValueField;
            }
            set {
                this.minimumTickValueField = value;
                this.RaisePropertyChanged("MinimumTickValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string UnderlyingExchange {
            get {
                return this.underlyingExchangeField;
            }
            set {
                this.underlyingExchangeField = value;
                this.RaisePropertyChanged("UnderlyingExchange");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string ContactValueDescription {
            get {
                return this.contactValueDescriptionField;
            }
            set {
                this.contactValueDescriptionField = value;
                this.RaisePropertyChanged("ContactValueDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string TickValue {
            get {
                return this.tickValueField;
            }
            set {
                this.tickValueField = value;
                this.RaisePropertyChanged("TickValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string ProductDisplayTree {
            get {
                return this.productDisplayTreeField;
            }
            set {
                this.productDisplayTreeField = value;
                this.RaisePropertyChanged("ProductDisplayTree");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string TradingHours {
            get {
                return this.tradingHoursField;
            }
            set {
                this.tradingHoursField = value;
                this.RaisePropertyChanged("TradingHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
                this.RaisePropertyChanged("ExpirationDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string UnderlyingExchangeMonth {
            get {
                return this.underlyingExchangeMonthField;
            }
            set {
                this.underlyingExchangeMonthField = value;
                this.RaisePropertyChanged("UnderlyingExchangeMonth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string ExpirationDateTime {
            get {
                return this.expirationDateTimeField;
            }
            set {
                this.expirationDateTimeField = value;
                this.RaisePropertyChanged("ExpirationDateTime");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class AccountSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string basePairField;
        
        private string featuresField;
        
        private string blowoutLevelField;
        
        private bool isNFARegulatedField;
        
        private bool isDealAtMarketField;
        
        private bool isAgencyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BasePair {
            get {
                return this.basePairField;
            }
            set {
                this.basePairField = value;
                this.RaisePropertyChanged("BasePair");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
                this.RaisePropertyChanged("Features");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string BlowoutLevel {
            get {
                return this.blowoutLevelField;
            }
            set {
                this.blowoutLevelField = value;
                this.RaisePropertyChanged("BlowoutLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool IsNFARegulated {
            get {
                return this.isNFARegulatedField;
            }
            set {
                this.isNFARegulatedField = value;
                this.RaisePropertyChanged("IsNFARegulated");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool IsDealAtMarket {
            get {
                return this.isDealAtMarketField;
            }
            set {
                this.isDealAtMarketField = value;
                this.RaisePropertyChanged("IsDealAtMarket");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool IsAgency {
            get {
                return this.isAgencyField;
            }
            set {
                this.isAgencyField = value;
                this.RaisePropertyChanged("IsAgency");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class Settings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AccountSettings accountSettingsField;
        
        private ProductSetting[] productSettingsField;
        
        private UserTimeZone userTimeZonesField;
        
        private bool successField;
        
        private string messageField;
        
        private string errorNoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AccountSettings AccountSettings {
            get {
                return this.accountSettingsField;
            }
            set {
                this.accountSettingsField = value;
                this.RaisePropertyChanged("AccountSettings");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public ProductSetting[] ProductSettings {
            get {
                return this.productSettingsField;
            }
            set {
                this.productSettingsField = value;
                this.RaisePropertyChanged("ProductSettings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public UserTimeZone UserTimeZones {
            get {
                return this.userTimeZonesField;
            }
            set {
                this.userTimeZonesField = value;
                this.RaisePropertyChanged("UserTimeZones");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
                this.RaisePropertyChanged("Success");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
                this.RaisePropertyChanged("ErrorNo");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticationResult2))]
    public class AuthenticationResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool successField;
        
        private string errorNoField;
        
        private string tokenField;
        
        private string customerNameField;
        
        private string configurationServiceField;
        
        private string tradingServiceField;
        
        private string chartingServiceField;
        
        private string researchServiceField;
        
        private string profileServiceField;
        
        private string reportServiceField;
        
        private bool isMETAField;
        
        private string metaServerNameField;
        
        private string metaAccountNumberField;
        
        private string mETAServiceField;
        
        private string alertServiceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
                this.RaisePropertyChanged("success");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
                this.RaisePropertyChanged("ErrorNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
                this.RaisePropertyChanged("token");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CustomerName {
            get {
                return this.customerNameField;
            }
            set {
                this.customerNameField = value;
                this.RaisePropertyChanged("CustomerName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string configurationService {
            get {
                return this.configurationServiceField;
            }
            set {
                this.configurationServiceField = value;
                this.RaisePropertyChanged("configurationService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string tradingService {
            get {
                return this.tradingServiceField;
            }
            set {
                this.tradingServiceField = value;
                this.RaisePropertyChanged("tradingService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string chartingService {
            get {
                return this.chartingServiceField;
            }
            set {
                this.chartingServiceField = value;
                this.RaisePropertyChanged("chartingService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string researchService {
            get {
                return this.researchServiceField;
            }
            set {
                this.researchServiceField = value;
                this.RaisePropertyChanged("researchService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string profileService {
            get {
                return this.profileServiceField;
            }
            set {
                this.profileServiceField = value;
                this.RaisePropertyChanged("profileService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string reportService {
            get {
                return this.reportServiceField;
            }
            set {
                this.reportServiceField = value;
                this.RaisePropertyChanged("reportService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool IsMETA {
            get {
                return this.isMETAField;
            }
            set {
                this.isMETAField = value;
                this.RaisePropertyChanged("IsMETA");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string MetaServerName {
            get {
                return this.metaServerNameField;
            }
            set {
                this.metaServerNameField = value;
                this.RaisePropertyChanged("MetaServerName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string MetaAccountNumber {
            get {
                return this.metaAccountNumberField;
            }
            set {
                this.metaAccountNumberField = value;
                this.RaisePropertyChanged("MetaAccountNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string METAService {
            get {
                return this.mETAServiceField;
            }
            set {
                this.mETAServiceField = value;
                this.RaisePropertyChanged("METAService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string AlertService {
            get {
                return this.alertServiceField;
            }
            set {
                this.alertServiceField = value;
                this.RaisePropertyChanged("AlertService");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    public class AuthenticationResult2 : AuthenticationResult {
        
        private Settings settingsField;
        
        private ConfigurationSettings configurationSettingsField;
        
        private BlotterOfMargin marginBlotterField;
        
        private BlotterOfPosition positionBlotterField;
        
        private BlotterOfOrder orderBlotterField;
        
        private BlotterOfTimeZones timeZoneBlotterField;
        
        private BlotterOfActivity activityBlotterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Settings Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
                this.RaisePropertyChanged("Settings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ConfigurationSettings ConfigurationSettings {
            get {
                return this.configurationSettingsField;
            }
            set {
                this.configurationSettingsField = value;
                this.RaisePropertyChanged("ConfigurationSettings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BlotterOfMargin MarginBlotter {
            get {
                return this.marginBlotterField;
            }
            set {
                this.marginBlotterField = value;
                this.RaisePropertyChanged("MarginBlotter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BlotterOfPosition PositionBlotter {
            get {
                return this.positionBlotterField;
            }
            set {
                this.positionBlotterField = value;
                this.RaisePropertyChanged("PositionBlotter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BlotterOfOrder OrderBlotter {
            get {
                return this.orderBlotterField;
            }
            set {
                this.orderBlotterField = value;
                this.RaisePropertyChanged("OrderBlotter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BlotterOfTimeZones TimeZoneBlotter {
            get {
                return this.timeZoneBlotterField;
            }
            set {
                this.timeZoneBlotterField = value;
                this.RaisePropertyChanged("TimeZoneBlotter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BlotterOfActivity ActivityBlotter {
            get {
                return this.activityBlotterField;
            }
            set {
                this.activityBlotterField = value;
                this.RaisePropertyChanged("ActivityBlotter");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AuthenticateCredentials", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateCredentialsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public ForexTrader.Services.AuthenticationServiceReference.Authenticator Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string userID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string password;
        
        public AuthenticateCredentialsRequest() {
        }
        
        public AuthenticateCredentialsRequest(ForexTrader.Services.AuthenticationServiceReference.Authenticator Authenticator, string userID, string password) {
            this.Authenticator = Authenticator;
            this.userID = userID;
            this.password = password;
        }
    }
}
