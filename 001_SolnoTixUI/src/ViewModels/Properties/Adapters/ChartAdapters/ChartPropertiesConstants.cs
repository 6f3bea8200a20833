/*
 * Holds fixed string keys for chart property settings, grouped into nested classes: general
 * settings, line settings, chart drawing objects, and trading and price labels. Every member is a
 * compile-time string constant except ChartObjects.ChartObjectKeys. That map links each supported
 * drawing-object type to one of the per-object key constants declared further down. Code that
 * holds only an object's runtime Type can use the map to find the matching key without a type
 * switch. No methods are defined, so there is no call order to keep, and the map is the only
 * shared state.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters
{
    /// <summary>
    /// Because the members are const, their string values are copied into every assembly that uses
    /// them at compile time. Changing a value here takes effect elsewhere only after those
    /// assemblies are recompiled too.
    /// </summary>
    public static class ChartPropertiesConstants
    {
        /// <summary>
        /// These keys are not tied to one kind of chart object. Each value begins with the same
        /// prefix and Common segment, so the nesting and the string text match here, though that
        /// does not hold in every group below.
        /// </summary>
        public class Common
        {
            public const string HideKey = "ChartPropertiesConstants_Common_Hide";
            public const string ShowKey = "ChartPropertiesConstants_Common_Show";
            public const string FontKey = "ChartPropertiesConstants_Common_Font";
            public const string BorderColorKey = "ChartPropertiesConstants_Common_BorderColor";
            public const string VisibilityKey = "ChartPropertiesConstants_Common_Visibility";
            public const string FillColorKey = "ChartPropertiesConstants_Common_FillColor";
            public const string LabelColorKey = "ChartPropertiesConstants_Common_LabelColor";
        }

        /// <summary>
        /// The member names repeat names in ChartObjects, but the strings differ: Line.WidthKey and
        /// ChartObjects.WidthKey are different keys. Always qualify these constants with their
        /// class so the wrong one is not picked up by accident.
        /// </summary>
        public class Line
        {
            /// <summary>
            /// WidthKey and ColorKey carry the Common segment in their values, and StyleKey uses
            /// another prefix entirely. Compare through the constants, not through strings rebuilt
            /// from the class path.
            /// </summary>
            public const string WidthKey = "ChartPropertiesConstants_Common_LineWidth";
            public const string ColorKey = "ChartPropertiesConstants_Common_LineColor";
            public const string StyleKey = "ChartTemplateProperty_LineStyle";
        }

        /// <summary>
        /// Mixes two kinds of key: per-object keys that the type map points to, and property keys
        /// that many object kinds can share.
        /// </summary>
        public static class ChartObjects
        {
            /// <summary>
            /// Lookups match the exact runtime Type, so a class derived from, say, TrendLine finds
            /// no entry. The indexer then throws KeyNotFoundException, while TryGetValue returns
            /// false. For example, ChartObjectKeys[typeof(Ellipse)] returns EllipseKey's string.
            /// Listing a type twice makes Add throw during static initialization, and the first
            /// access to ChartObjects then fails with TypeInitializationException. The entries may
            /// refer to constants declared below because const values do not depend on
            /// initialization order. If those constants were static readonly fields, these entries
            /// would capture null, because static field initializers run in textual order.
            /// </summary>
            public static readonly Dictionary<Type, string> ChartObjectKeys = new Dictionary<Type, string>
            {
                { typeof(Symbol), SymbolKey },
                { typeof(HorizontalLine), HorizontalLineKey },
                { typeof(VerticalLine), VerticalLineKey },
                { typeof(TrendLine), TrendLineKey },
                { typeof(TrendLineByAngle), TrendLineByAngleKey },
                { typeof(RegressionLine), RegressionLineKey},
                { typeof(Triangle), TriangleKey},
                { typeof(Parallelogram), ParallelogramKey},
                { typeof(Ellipse), EllipseKey},
                { typeof(StandardDeviationChannel), StandardDeviationChannelKey},
                { typeof(StandardErrorChannel), StandardErrorChannelKey},
                { typeof(RaffRegressionChannel), RaffRegressionChannelKey},
                { typeof(EquidistantChannel), EquidistantChannelKey},
                { typeof(AndrewsPitchfork), AndrewsPitchforkKey},
                { typeof(GannLine), GannLineKey },
                { typeof(GannFan), GannFanKey },
                { typeof(GannGrid), GannGridKey },
                { typeof(FibonacciRetracement), FibonacciRetracementKey },
                { typeof(FibonacciFan), FibonacciFanKey },
                { typeof(FibonacciTimeExtension), FibonacciTimeExtensionKey },
                { typeof(FibonacciArc), FibonacciArcKey },
                { typeof(FibonacciChannel), FibonacciChannelKey},
                { typeof(FibonacciExpansion), FibonacciExpansionKey},
                { typeof(Comment), CommentKey},
                { typeof(FreeHand), FreeHandKey}
            };

            /// <summary>
            /// This begins the property keys, which any object's property list can reuse. Unlike
            /// the per-object keys further down, none of them appear in the map.
            /// </summary>
            public const string ColorKey = "ChartPropertiesConstants_ChartObjects_Color";
            public const string DeviationKey = "ChartPropertiesConstants_ChartObjects_Channels_Deviation";
            public const string StandardErrorKey = "ChartPropertiesConstants_ChartObjects_Channels_StandardError";
            public const string SymbolSizeKey = "ChartPropertiesConstants_ChartObjects_Symbol_Size";
            public const string LineSourceKey = "ChartPropertiesConstants_ChartObjects_Channels_LineSource";
            public const string WidthKey = "ChartPropertiesConstants_ChartObjects_Width";
            public const string StyleKey = "ChartPropertiesConstants_ChartObjects_Style";
            public const string LineExtendingKey = "ChartPropertiesConstants_ChartObjects_LineExtending";
            public const string LinesExtendingKey = "ChartPropertiesConstants_ChartObjects_LinesExtending";
            public const string BaseScaleKey = "ChartPropertiesConstants_ChartObjects_BaseScale";
            public const string BorderWidthKey = "ChartPropertiesConstants_ChartObjects_Shapes_BorderWidth";
            public const string BorderStyleKey = "ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle";
            /// <summary>
            /// GroupMinorLineKey, MajorLineKey and LineKey use a different prefix from their
            /// neighbours. The values must stay exactly as written for anything that compares
            /// against them.
            /// </summary>
            public const string GroupMinorLineKey = "ChartTemplateProperty_ChartObjects_Gann_MinorLine";
            public const string MajorLineKey = "ChartTemplateProperty_ChartObjects_MajorLine";
            public const string LineKey = "ChartTemplateProperty_ChartObjects_Line";
            public const string LinesKey = "ChartPropertiesConstants_ChartObjects_Lines";
            public const string ValueKey = "ChartPropertiesConstants_ChartObjects_Value";
            public const string TransparencyKey = "ChartPropertiesConstants_ChartObjects_Transparency";
            public const string TextAlignmentKey = "ChartPropertiesConstants_ChartObjects_TextAlignment";
            public const string TextKey = "ChartPropertiesConstants_ChartObjects_Text";
            public const string TineMultiplesKey = "ChartPropertiesConstants_ChartObjects_TineMultiples";
            public const string PercentageKey = "ChartPropertiesConstants_ChartObjects_Percentage";
            public const string ShowPercentLabelsKey = "ChartPropertiesConstants_ChartObjects_ShowPercentLabels";
            public const string ShowPriceLabelsKey = "ChartPropertiesConstants_ChartObjects_ShowPriceLabels";
            public const string LabelsKey = "ChartPropertiesConstants_ChartObjects_Labels";
            public const string DrawFullArcKey = "ChartPropertiesConstants_ChartObjects_DrawFullArc";
            public const string FloatKey = "ChartPropertiesConstants_ChartObjects_Float";
            /// <summary>
            /// The four alert keys share their own prefix, unlike the rest of ChartObjects.
            /// IsEnabledKey's value also ends in the word Key, unlike the other values.
            /// </summary>
            public const string AlertGroupKey = "ChartInstrumentProperty_Alert";
            public const string AlertRecurrencyKey = "ChartInstrumentProperty_Alert_Recurrency";
            public const string SoundKey = "ChartInstrumentProperty_Alert_Sound";
            public const string IsEnabledKey = "ChartInstrumentProperty_Alert_IsEnabledKey";
            public const string LabelAlignmentKey = "ChartPropertiesConstants_ChartObjects_LabelAlignment";
            /// <summary>
            /// From here to CommentKey, each constant is the value of one ChartObjectKeys entry;
            /// the map has 25 entries. A new drawing object needs both a constant here and an entry
            /// in the map. A constant alone is never returned by a type lookup.
            /// </summary>
            public const string SymbolKey = "ChartPropertiesConstants_ChartObjects_Symbol";
            public const string HorizontalLineKey = "ChartPropertiesConstants_ChartObjects_HorizontalLine";
            public const string VerticalLineKey = "ChartPropertiesConstants_ChartObjects_VerticalLine";
            /// <summary>
            /// FreeHandKey's value uses a different prefix from the other per-object keys. The map
            /// still returns it for FreeHand like any other entry.
            /// </summary>
            public const string FreeHandKey = "InstrumentChart_DrawingTools_FreeHand";
            public const string TrendLineKey = "ChartPropertiesConstants_ChartObjects_TrendLine";
            public const string TrendLineByAngleKey = "ChartPropertiesConstants_ChartObjects_TrendLineByAngle";       
            public const string RegressionLineKey = "ChartPropertiesConstants_ChartObjects_RegressionLine";
            public const string TriangleKey = "ChartPropertiesConstants_ChartObjects_Triangle";
            public const string ParallelogramKey = "ChartPropertiesConstants_ChartObjects_Parallelogram";
            public const string EllipseKey = "ChartPropertiesConstants_ChartObjects_Ellipse";
            public const string StandardDeviationChannelKey = "ChartPropertiesConstants_ChartObjects_StandardDeviationChannel";
            public const string StandardErrorChannelKey = "ChartPropertiesConstants_ChartObjects_StandardErrorChannel";
            public const string RaffRegressionChannelKey = "ChartPropertiesConstants_ChartObjects_RaffRegressionChannel";
            public const string EquidistantChannelKey = "ChartPropertiesConstants_ChartObjects_EquidistantChannel";
            public const string AndrewsPitchforkKey = "ChartPropertiesConstants_ChartObjects_AndrewsPitchfork";
            public const string GannLineKey = "ChartPropertiesConstants_ChartObjects_GannLine";
            public const string GannFanKey = "ChartPropertiesConstants_ChartObjects_GannFan";
            public const string GannGridKey = "ChartPropertiesConstants_ChartObjects_GannGrid";
            public const string FibonacciRetracementKey = "ChartPropertiesConstants_ChartObjects_FibonacciRetracement";
            public const string FibonacciFanKey = "ChartPropertiesConstants_ChartObjects_FibonacciFan";
            public const string FibonacciTimeExtensionKey = "ChartPropertiesConstants_ChartObjects_FibonacciTimeExtension";
            public const string FibonacciArcKey = "ChartPropertiesConstants_ChartObjects_FibonacciArc";
            public const string FibonacciChannelKey = "ChartPropertiesConstants_ChartObjects_FibonacciChannel";
            public const string FibonacciExpansionKey = "ChartPropertiesConstants_ChartObjects_FibonacciExpansion";
            public const string CommentKey = "ChartPropertiesConstants_ChartObjects_Comment";
        }

        /// <summary>
        /// Keys for labels of trading items and price lines. The first eleven values use a Trading
        /// segment, and the last three use different prefixes. PositionKey groups the four profit
        /// and loss colour keys that follow it.
        /// </summary>
        public class Labels
        {
            public const string LabelColorKey = "ChartPropertiesConstants_Trading_LabelColor";
            public const string PositionKey = "ChartPropertiesConstants_Trading_Position";
            public const string ProfitLabelColorKey = "ChartPropertiesConstants_Trading_Position_ProfitLabelColor";
            public const string LossLabelColorKey = "ChartPropertiesConstants_Trading_Position_LossLabelColor";
            public const string ProfitBorderColorKey = "ChartPropertiesConstants_Trading_Position_ProfitBorderColor";
            public const string LossBorderColorKey = "ChartPropertiesConstants_Trading_Position_LossBorderColor";
            public const string PriceAlertKey = "ChartPropertiesConstants_Trading_PriceAlert";
            public const string StopOrderKey = "ChartPropertiesConstants_Trading_StopOrder";
            public const string LimitOrderKey = "ChartPropertiesConstants_Trading_LimitOrder";
            public const string AttachedOrderKey = "ChartPropertiesConstants_Trading_AttachedOrder";
            public const string IndicatorOrderKey = "ChartPropertiesConstants_Trading_IndicatorOrder";
            /// <summary>
            /// CurrentRateKey, HighLineKey and LowLineKey share a prefix with some Line and
            /// ChartObjects keys. Their values differ, so none of them collide with those keys.
            /// </summary>
            public const string CurrentRateKey = "ChartTemplateProperty_Labels_CurrentRate";
            public const string HighLineKey = "ChartTemplateProperty_Domain_HighLine";
            public const string LowLineKey = "ChartTemplateProperty_Domain_LowLine"; 
        }
    }
}
