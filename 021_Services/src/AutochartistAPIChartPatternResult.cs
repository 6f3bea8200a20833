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
public partial class AutochartistAPIChartPatternResult
{
    
    private string resultuidField;
    
    private string patternField;
    
    private string symbolField;
    
    private string symbolcodeField;
    
    private string exchangeField;
    
    private string directionField;
    
    private string initialtrendField;
    
    private double qualityField;
    
    private string uniformityField;
    
    private string breakoutField;
    
    private string clarityField;
    
    private string intervalField;
    
    private bool completedField;
    
    private double patternendtimeField;
    
    private string resistancex0Field;
    
    private string resistancex1Field;
    
    private string resistancey0Field;
    
    private string resistancey1Field;
    
    private string supportx0Field;
    
    private string supportx1Field;
    
    private string supporty0Field;
    
    private string supporty1Field;
    
    private string predictionpricefromField;
    
    private string predictionpricetoField;
    
    private string predictiontimetoField;
    
    private string predictiontimefromField;
    
    private string trendField;
    
    private int lengthField;
    
    private string patternimageurlField;
    
    private string clickthroughurlField;
    
    private string timezoneoffsetField;
    
    private string democandledelayField;
    
    private string demominutedelayField;
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string resultuid
    {
        get
        {
            return this.resultuidField;
        }
        set
        {
            this.resultuidField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string pattern
    {
        get
        {
            return this.patternField;
        }
        set
        {
            this.patternField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string symbol
    {
        get
        {
            return this.symbolField;
        }
        set
        {
            this.symbolField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string symbolcode
    {
        get
        {
            return this.symbolcodeField;
        }
        set
        {
            this.symbolcodeField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string exchange
    {
        get
        {
            return this.exchangeField;
        }
        set
        {
            this.exchangeField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string direction
    {
        get
        {
            return this.directionField;
        }
        set
        {
            this.directionField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string initialtrend
    {
        get
        {
            return this.initialtrendField;
        }
        set
        {
            this.initialtrendField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double quality
    {
        get
        {
            return this.qualityField;
        }
        set
        {
            this.qualityField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string uniformity
    {
        get
        {
            return this.uniformityField;
        }
        set
        {
            this.uniformityField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string breakout
    {
        get
        {
            return this.breakoutField;
        }
        set
        {
            this.breakoutField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string clarity
    {
        get
        {
            return this.clarityField;
        }
        set
        {
            this.clarityField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string interval
    {
        get
        {
            return this.intervalField;
        }
        set
        {
            this.intervalField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool completed
    {
        get
        {
            return this.completedField;
        }
        set
        {
            this.completedField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double patternendtime
    {
        get
        {
            return this.patternendtimeField;
        }
        set
        {
            this.patternendtimeField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string resistancex0
    {
        get
        {
            return this.resistancex0Field;
        }
        set
        {
            this.resistancex0Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string resistancex1
    {
        get
        {
            return this.resistancex1Field;
        }
        set
        {
            this.resistancex1Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string resistancey0
    {
        get
        {
            return this.resistancey0Field;
        }
        set
        {
            this.resistancey0Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string resistancey1
    {
        get
        {
            return this.resistancey1Field;
        }
        set
        {
            this.resistancey1Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string supportx0
    {
        get
        {
            return this.supportx0Field;
        }
        set
        {
            this.supportx0Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string supportx1
    {
        get
        {
            return this.supportx1Field;
        }
        set
        {
            this.supportx1Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string supporty0
    {
        get
        {
            return this.supporty0Field;
        }
        set
        {
            this.supporty0Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string supporty1
    {
        get
        {
            return this.supporty1Field;
        }
        set
        {
            this.supporty1Field = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string predictionpricefrom
    {
        get
        {
            return this.predictionpricefromField;
        }
        set
        {
            this.predictionpricefromField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string predictionpriceto
    {
        get
        {
            return this.predictionpricetoField;
        }
        set
        {
            this.predictionpricetoField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string predictiontimeto
    {
        get
        {
            return this.predictiontimetoField;
        }
        set
        {
            this.predictiontimetoField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string predictiontimefrom
    {
        get
        {
            return this.predictiontimefromField;
        }
        set
        {
            this.predictiontimefromField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string trend
    {
        get
        {
            return this.trendField;
        }
        set
        {
            this.trendField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int length
    {
        get
        {
            return this.lengthField;
        }
        set
        {
            this.lengthField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string patternimageurl
    {
        get
        {
            return this.patternimageurlField;
        }
        set
        {
            this.patternimageurlField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string clickthroughurl
    {
        get
        {
            return this.clickthroughurlField;
        }
        set
        {
            this.clickthroughurlField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string timezoneoffset
    {
        get
        {
            return this.timezoneoffsetField;
        }
        set
        {
            this.timezoneoffsetField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string democandledelay
    {
        get
        {
            return this.democandledelayField;
        }
        set
        {
            this.democandledelayField = value;
        }
    }
    
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string demominutedelay
    {
        get
        {
            return this.demominutedelayField;
        }
        set
        {
            this.demominutedelayField = value;
        }
    }
}
