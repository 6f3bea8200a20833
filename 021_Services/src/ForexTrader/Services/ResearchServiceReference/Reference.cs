namespace ForexTrader.Services.ResearchServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BlotterOfNewsAnalysis : object, System.ComponentModel.INotifyPropertyChanged {
        
        private NewsAnalysis[] outputField;
        
        private bool successField;
        
        private string errorNoField;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public NewsAnalysis[] Output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
                this.RaisePropertyChanged("Output");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
                this.RaisePropertyChanged("Success");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
                this.RaisePropertyChanged("ErrorNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ForexInsider : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string newsItemIDField;
        
        private string keyValueField;
        
        private string languageField;
        
        private string typeField;
        
        private System.DateTime pubDateUTCField;
        
        private System.DateTime pubDateETField;
        
        private string headLineField;
        
        private string contentField;
        
        private string hTMLContentField;
        
        private string postedByField;
        
        private string serviceLevelField;
        
        private System.DateTime pubDateUTC2Field;
        
        private System.DateTime pubDateUTCLocalField;
        
        private string lastModifiedByField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NewsItemID {
            get {
                return this.newsItemIDField;
            }
            set {
                this.newsItemIDField = value;
                this.RaisePropertyChanged("NewsItemID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string KeyValue {
            get {
                return this.keyValueField;
            }
            set {
                this.keyValueField = value;
                this.RaisePropertyChanged("KeyValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
                this.RaisePropertyChanged("Language");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime PubDateUTC {
            get {
                return this.pubDateUTCField;
            }
            set {
                this.pubDateUTCField = value;
                this.RaisePropertyChanged("PubDateUTC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime PubDateET {
            get {
                return this.pubDateETField;
            }
            set {
                this.pubDateETField = value;
                this.RaisePropertyChanged("PubDateET");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string HeadLine {
            get {
                return this.headLineField;
            }
            set {
                this.headLineField = value;
                this.RaisePropertyChanged("HeadLine");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
                this.RaisePropertyChanged("Content");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string HTMLContent {
            get {
                return this.hTMLContentField;
            }
            set {
                this.hTMLContentField = value;
                this.RaisePropertyChanged("HTMLContent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string PostedBy {
            get {
                return this.postedByField;
            }
            set {
                this.postedByField = value;
                this.RaisePropertyChanged("PostedBy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
                this.RaisePropertyChanged("ServiceLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime PubDateUTC2 {
            get {
                return this.pubDateUTC2Field;
            }
            set {
                this.pubDateUTC2Field = value;
                this.RaisePropertyChanged("PubDateUTC2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public System.DateTime PubDateUTCLocal {
            get {
                return this.pubDateUTCLocalField;
            }
            set {
                this.pubDateUTCLocalField = value;
                this.RaisePropertyChanged("PubDateUTCLocal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string LastModifiedBy {
            get {
                return this.lastModifiedByField;
            }
            set {
                this.lastModifiedByField = value;
                this.RaisePropertyChanged("LastModifiedBy");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BlotterOfForexInsider : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ForexInsider[] outputField;
        
        private bool successField;
        
        private string errorNoField;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public ForexInsider[] Output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
                this.RaisePropertyChanged("Output");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
                this.RaisePropertyChanged("Success");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
                this.RaisePropertyChanged("ErrorNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EconodayResearch : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string lTIDField;
        
        private string dReleaseDateField;
        
        private string dModifiedDateField;
        
        private string cCountryField;
        
        private string cEvent_CodeField;
        
        private string iUIDField;
        
        private string cNameField;
        
        private string cDefinationField;
        
        private string cEventIDField;
        
        private string cReleased_ForField;
        
        private string cReleased_OnField;
        
        private string cReleased_On_GMTField;
        
        private string cPrevious_DateField;
        
        private string cHighlightsField;
        
        private string cConsensusNotesField;
        
        private string cGAINCommentsField;
        
        private string dEntryDateField;
        
        private string cValueName0Field;
        
        private string cConsensus0Field;
        
        private string cActual0Field;
        
        private string cPrevious0Field;
        
        private string cPrefix0Field;
        
        private string cSuffix0Field;
        
        private string cValueName1Field;
        
        private string cConsensus1Field;
        
        private string cActual1Field;
        
        private string cPrevious1Field;
        
        private string cPrefix1Field;
        
        private string cSuffix1Field;
        
        private string cValueName2Field;
        
        private string cConsensus2Field;
        
        private string cActual2Field;
        
        private string cPrevious2Field;
        
        private string cPrefix2Field;
        
        private string cSuffix2Field;
        
        private string cValueName3Field;
        
        private string cConsensus3Field;
        
        private string cActual3Field;
        
        private string cPrevious3Field;
        
        private string cPrefix3Field;
        
        private string cSuffix3Field;
        
        private string cImpactField;
        
        private string cDescriptionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string lTID {
            get {
                return this.lTIDField;
            }
            set {
                this.lTIDField = value;
                this.RaisePropertyChanged("lTID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string dReleaseDate {
            get {
                return this.dReleaseDateField;
            }
            set {
                this.dReleaseDateField = value;
                this.RaisePropertyChanged("dReleaseDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string dModifiedDate {
            get {
                return this.dModifiedDateField;
            }
            set {
                this.dModifiedDateField = value;
                this.RaisePropertyChanged("dModifiedDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cCountry {
            get {
                return this.cCountryField;
            }
            set {
                this.cCountryField = value;
                this.RaisePropertyChanged("cCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string cEvent_Code {
            get {
                return this.cEvent_CodeField;
            }
            set {
                this.cEvent_CodeField = value;
                this.RaisePropertyChanged("cEvent_Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string iUID {
            get {
                return this.iUIDField;
            }
            set {
                this.iUIDField = value;
                this.RaisePropertyChanged("iUID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string cName {
            get {
                return this.cNameField;
            }
            set {
                this.cNameField = value;
                this.RaisePropertyChanged("cName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string cDefination {
            get {
                return this.cDefinationField;
            }
            set {
                this.cDefinationField = value;
                this.RaisePropertyChanged("cDefination");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string cEventID {
            get {
                return this.cEventIDField;
            }
            set {
                this.cEventIDField = value;
                this.RaisePropertyChanged("cEventID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string cReleased_For {
            get {
                return this.cReleased_ForField;
            }
            set {
                this.cReleased_ForField = value;
                this.RaisePropertyChanged("cReleased_For");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string cReleased_On {
            get {
                return this.cReleased_OnField;
            }
            set {
                this.cReleased_OnField = value;
                this.RaisePropertyChanged("cReleased_On");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string cReleased_On_GMT {
            get {
                return this.cReleased_On_GMTField;
            }
            set {
                this.cReleased_On_GMTField = value;
                this.RaisePropertyChanged("cReleased_On_GMT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string cPrevious_Date {
            get {
                return this.cPrevious_DateField;
            }
            set {
                this.cPrevious_DateField = value;
                this.RaisePropertyChanged("cPrevious_Date");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string cHighlights {
            get {
                return this.cHighlightsField;
            }
            set {
                this.cHighlightsField = value;
                this.RaisePropertyChanged("cHighlights");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string cConsensusNotes {
            get {
                return this.cConsensusNotesField;
            }
            set {
                this.cConsensusNotesField = value;
                this.RaisePropertyChanged("cConsensusNotes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string cGAINComments {
            get {
                return this.cGAINCommentsField;
            }
            set {
                this.cGAINCommentsField = value;
                this.RaisePropertyChanged("cGAINComments");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string dEntryDate {
            get {
                return this.dEntryDateField;
            }
            set {
                this.dEntryDateField = value;
                this.RaisePropertyChanged("dEntryDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string cValueName0 {
            get {
                return this.cValueName0Field;
            }
            set {
                this.cValueName0Field = value;
                this.RaisePropertyChanged("cValueName0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string cConsensus0 {
            get {
                return this.cConsensus0Field;
            }
            set {
                this.cConsensus0Field = value;
                this.RaisePropertyChanged("cConsensus0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string cActual0 {
            get {
                return this.cActual0Field;
            }
            set {
                this.cActual0Field = value;
                this.RaisePropertyChanged("cActual0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string cPrevious0 {
            get {
                return this.cPrevious0Field;
            }
            set {
                this.cPrevious0Field = value;
                this.RaisePropertyChanged("cPrevious0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string cPrefix0 {
            get {
                return this.cPrefix0Field;
            }
            set {
                this.cPrefix0Field = value;
                this.RaisePropertyChanged("cPrefix0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string cSuffix0 {
            get {
                return this.cSuffix0Field;
            }
            set {
                this.cSuffix0Field = value;
                this.RaisePropertyChanged("cSuffix0");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string cValueName1 {
            get {
                return this.cValueName1Field;
            }
            set {
                this.cValueName1Field = value;
                this.RaisePropertyChanged("cValueName1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string cConsensus1 {
            get {
                return this.cConsensus1Field;
            }
            set {
                this.cConsensus1Field = value;
                this.RaisePropertyChanged("cConsensus1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string cActual1 {
            get {
                return this.cActual1Field;
            }
            set {
                this.cActual1Field = value;
                this.RaisePropertyChanged("cActual1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string cPrevious1 {
            get {
                return this.cPrevious1Field;
            }
            set {
                this.cPrevious1Field = value;
                this.RaisePropertyChanged("cPrevious1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string cPrefix1 {
            get {
                return this.cPrefix1Field;
            }
            set {
                this.cPrefix1Field = value;
                this.RaisePropertyChanged("cPrefix1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string cSuffix1 {
            get {
                return this.cSuffix1Field;
            }
            set {
                this.cSuffix1Field = value;
                this.RaisePropertyChanged("cSuffix1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string cValueName2 {
            get {
                return this.cValueName2Field;
            }
            set {
                this.cValueName2Field = value;
                this.RaisePropertyChanged("cValueName2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string cConsensus2 {
            get {
                return this.cConsensus2Field;
            }
            set {
                this.cConsensus2Field = value;
                this.RaisePropertyChanged("cConsensus2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string cActual2 {
            get {
                return this.cActual2Field;
            }
            set {
                this.cActual2Field = value;
                this.RaisePropertyChanged("cActual2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string cPrevious2 {
            get {
                return this.cPrevious2Field;
            }
            set {
                this.cPrevious2Field = value;
                this.RaisePropertyChanged("cPrevious2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string cPrefix2 {
            get {
                return this.cPrefix2Field;
            }
            set {
                this.cPrefix2Field = value;
                this.RaisePropertyChanged("cPrefix2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string cSuffix2 {
            get {
                return this.cSuffix2Field;
            }
            set {
                this.cSuffix2Field = value;
                this.RaisePropertyChanged("cSuffix2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string cValueName3 {
            get {
                return this.cValueName3Field;
            }
            set {
                this.cValueName3Field = value;
                this.RaisePropertyChanged("cValueName3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string cConsensus3 {
            get {
                return this.cConsensus3Field;
            }
            set {
                this.cConsensus3Field = value;
                this.RaisePropertyChanged("cConsensus3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string cActual3 {
            get {
                return this.cActual3Field;
            }
            set {
                this.cActual3Field = value;
                this.RaisePropertyChanged("cActual3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string cPrevious3 {
            get {
                return this.cPrevious3Field;
            }
            set {
                this.cPrevious3Field = value;
                this.RaisePropertyChanged("cPrevious3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string cPrefix3 {
            get {
                return this.cPrefix3Field;
            }
            set {
                this.cPrefix3Field = value;
                this.RaisePropertyChanged("cPrefix3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string cSuffix3 {
            get {
                return this.cSuffix3Field;
            }
            set {
                this.cSuffix3Field = value;
                this.RaisePropertyChanged("cSuffix3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string cImpact {
            get {
                return this.cImpactField;
            }
            set {
                this.cImpactField = value;
                this.RaisePropertyChanged("cImpact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string cDescription {
            get {
                return this.cDescriptionField;
            }
            set {
                this.cDescriptionField = value;
                this.RaisePropertyChanged("cDescription");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BlotterOfEconodayResearch : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EconodayResearch[] outputField;
        
        private bool successField;
        
        private string errorNoField;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public EconodayResearch[] Output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
                this.RaisePropertyChanged("Output");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
                this.RaisePropertyChanged("Success");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorNo {
            get {
                return this.errorNoField;
            }
            set {
                this.errorNoField = value;
                this.RaisePropertyChanged("ErrorNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.CyvaVia.com.WebServices")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Pair : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int pairIDField;
        
        private string pairNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int PairID {
            get {
                return this.pairIDField;
            }
            set {
                this.pairIDField = value;
                this.RaisePropertyChanged("PairID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PairName {
            get {
                return this.pairNameField;
            }
            set {
                this.pairNameField = value;
                this.RaisePropertyChanged("PairName");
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
}
