using System.Xml.Serialization;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Trend line
    /// </summary>
    /// <seealso cref="VectorChartLine" />
    public class TrendLine : VectorChartLine
    {
        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>
        /// The font.
        /// </value>
        public FontTemplate LabelFont { get; set; }

        /// <summary>
        /// Gets or sets the is start end label visibility. Can override style.
        /// </summary>
        /// <value>
        /// The is start end label visible.
        /// </value>
        public bool? IsStartEndLabelVisible { get; set; }

        /// <summary>
        /// Gets or sets the is absolute change label visibility. Can override style.
        /// </summary>
        /// <value>
        /// The is absolute change label visible.
        /// </value>
        public bool? IsAbsoluteChangeLabelVisible { get; set; }

        /// <summary>
        /// Gets or sets the is percent change label visibility. Can override style.
        /// </summary>
        /// <value>
        /// The is percent change label visible.
        /// </value>
        public bool? IsPercentChangeLabelVisible { get; set; }

        /// <summary>
        /// Gets a value indicating whether [has custom properties].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has custom properties]; otherwise, <c>false</c>.
        /// </value>
        public override bool HasCustomProperties => base.HasCustomProperties || LabelFont != null
                                                    || IsStartEndLabelVisible != null
                                                    || IsAbsoluteChangeLabelVisible != null
                                                    || IsPercentChangeLabelVisible != null;

        /// <summary>
        /// Gets the template alert.
        /// </summary>
        /// <returns></returns>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChartLines.TrendLine;
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitTrendLine(this);
        }
    }
}
