using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
public partial class AutochartistAPITradeIdeasResultTradeIdeasResultDetails
{
    
    private string entrylevelField;
    
    private string probabilityField;
    
    private string takeprofitlevelField;
    
    private string takeprofitperiodField;
    
    private string takeprofitpipsField;
    
    private string takeprofitintervalField;
    
    private string analysisField;
    
    private string stoplossField;
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string entrylevel
    {
        get
        {
            return this.entrylevelField;
        }
        set
        {
            this.entrylevelField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string probability
    {
        get
        {
            return this.probabilityField;
        }
        set
        {
            this.probabilityField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string takeprofitlevel
    {
        get
        {
            return this.takeprofitlevelField;
        }
        set
        {
            this.takeprofitlevelField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string takeprofitperiod
    {
        get
        {
            return this.takeprofitperiodField;
        }
        set
        {
            this.takeprofitperiodField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string takeprofitpips
    {
        get
        {
            return this.takeprofitpipsField;
        }
        set
        {
            this.takeprofitpipsField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string takeprofitinterval
    {
        get
        {
            return this.takeprofitintervalField;
        }
        set
        {
            this.takeprofitintervalField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string analysis
    {
        get
        {
            return this.analysisField;
        }
        set
        {
            this.analysisField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string stoploss
    {
        get
        {
            return this.stoplossField;
        }
        set
        {
            this.stoplossField = value;
        }
    }
}
