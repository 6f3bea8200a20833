using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

/// <summary>
/// The answer of the Autochartist API: the chart pattern and trade idea results the request asked for.
/// </summary>
[GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
[XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class AutochartistAPI
{
    /// <summary>
    /// The chart pattern results (null when the answer holds none).
    /// </summary>
    [XmlElementAttribute("ChartPatternResult")]
    public AutochartistAPIChartPatternResult[] ChartPatterns { get; set; }

    /// <summary>
    /// The trade idea results (null when the answer holds none).
    /// </summary>
    [XmlElementAttribute("TradeIdeasResult")]
    public AutochartistAPITradeIdeasResult[] TradeIdeas { get; set; }
}
