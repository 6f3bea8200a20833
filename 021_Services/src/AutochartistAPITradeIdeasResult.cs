using System;
using System.Xml.Serialization;

/// <summary>
/// One trade idea of the Autochartist feed: the chart pattern it comes from and the trade it
/// suggests.
/// </summary>
[SerializableAttribute()]
[XmlTypeAttribute(AnonymousType=true)]
public partial class AutochartistAPITradeIdeasResult
{
    /// <summary>
    /// The pattern the idea is based on.
    /// </summary>
    [XmlElementAttribute("ChartPatternResultDetails")]
    public AutochartistAPITradeIdeasResultChartPatternResultDetails ChartPatternResultDetails { get; set; }

    /// <summary>
    /// Entry, stop and target of the suggested trade.
    /// </summary>
    [XmlElementAttribute("TradeIdeasResultDetails")]
    public AutochartistAPITradeIdeasResultTradeIdeasResultDetails TradeIdeasResultDetails { get; set; }
}
