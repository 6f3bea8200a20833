/*
 * Collects the default templates for drawable chart objects (symbols, lines, labeled shapes, Gann,
 * Fibonacci and channel objects, comments) plus a selection colour. Each member is exposed to
 * IChartObjectTemplates as its interface type through read-only explicit properties. The
 * constructor creates every member, so none starts null. Unlike the appearance templates, this
 * class does not derive from ObjectBase.
 */
using System.Drawing;
using System.Xml.Serialization;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class ChartObjectTemplates : Interfaces.IChartObjectTemplates
	{
        public SymbolTemplate Symbol { get; set; }

        /// <summary>
        /// XmlIgnore keeps the Color out of XML; SelectionColorValue below carries it as a string
        /// instead.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color SelectionColor { get; set; }

        public ChartLineTemplates ChartLines { get; set; }

         public LabeledChartShapeTemplates LabeledChartShapes { get; set; }

         public GannObjectTemplateses GannObjects { get; set; }

        public FibonacciObjectTemplates FibonacciObjects { get; set; }

         public ChannelObjectTemplates ChannelObjects { get; set; }
         public CommentTemplate Comment { get; set; }

         ISymbolTemplate IChartObjectTemplates.Symbol { get { return Symbol; } }
         IChartLineTemplates IChartObjectTemplates.ChartLines { get { return ChartLines; } }
         ILabeledChartShapeTemplates IChartObjectTemplates.LabeledChartShapes { get { return LabeledChartShapes; } }
         IGannObjectTemplates IChartObjectTemplates.GannObjects { get { return GannObjects; } }
         IFibonacciObjectTemplates IChartObjectTemplates.FibonacciObjects { get { return FibonacciObjects; } }
         IChannelObjectTemplates IChartObjectTemplates.ChannelObjects { get { return ChannelObjects; } }
         ICommentTemplate IChartObjectTemplates.Comment { get { return Comment; } }

        /// <summary>
        /// Round-trips SelectionColor through ToSerializableString and ToColor, so a deserialized
        /// string replaces whatever colour the constructor set.
        /// </summary>
        public string SelectionColorValue
        {
            get { return SelectionColor.ToSerializableString(); }
            set { SelectionColor = value.ToColor(); }
        }


        public ChartObjectTemplates()
		{
            Symbol = new SymbolTemplate();
            // Black stays the selection colour until a loaded template overwrites it through
            // SelectionColorValue.
            SelectionColor = Color.Black;
            ChartLines = new ChartLineTemplates();
            LabeledChartShapes = new LabeledChartShapeTemplates();
            GannObjects = new GannObjectTemplateses();
            ChannelObjects = new ChannelObjectTemplates();
            FibonacciObjects = new FibonacciObjectTemplates();
            Comment = new CommentTemplate();
        }
	}
}
