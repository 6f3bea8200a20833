using System;
using System.Linq;
using IxneDor.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Base class for chart objects contains line with label and minor lines.
    /// </summary>
    public abstract class MultiLineObjectBase : ChartObjectBase
    {
        /// <summary>
        /// Minimum date and value mark points that have not been placed yet.
        /// </summary>
        protected MultiLineObjectBase()
            : this(DateTime.MinValue, decimal.MinValue, DateTime.MinValue, decimal.MinValue)
        {
        }

        protected MultiLineObjectBase(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
        {
            FirstPoint = new ChartPoint { Date = firstDate, Value = firstValue };
            SecondPoint = new ChartPoint { Date = secondDate, Value = secondValue };
            FirstPointPart = new ChartObjectPart(this, false);
            SecondPointPart = new ChartObjectPart(this, false);
            MajorLine = new LevelLine();
        }

        public override bool IsSelected { get; set; }

        /// <summary>
        /// Any label font, a customised major line or any customised minor line counts as a change
        /// from the template; MinorLines must already be set, or Any throws.
        /// </summary>
        public override bool HasCustomProperties
        {
            get { return base.HasCustomProperties || LabelFont != null || MajorLine.HasCustomProperties || MinorLines.Any(line => line.HasCustomProperties); }
        }

        /// <summary>
        /// Gets the first point part. 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart FirstPointPart { get; private set; }

        /// <summary>
        /// Gets the second point part.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart SecondPointPart { get; private set; }

        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public ChartPoint FirstPoint { get; set; }

        /// <summary>
        /// Gets or sets the second point.
        /// </summary>
        /// <value>
        /// The second point.
        /// </value>
        public ChartPoint SecondPoint { get; set; }

        /// <summary>
        /// Gets or sets the label font.
        /// </summary>
        /// <value>
        /// The label font.
        /// </value>
        public FontTemplate LabelFont { get; set; }

        /// <summary>
        /// Gets or sets the major line.
        /// </summary>
        /// <value>
        /// The major line.
        /// </value>
        public LevelLine MajorLine { get; set; }

        /// <summary>
        /// Gets the minor lines.
        /// </summary>
        /// <value>
        /// The minor lines.
        /// </value>
        public ExtendedLevelLine[] MinorLines { get; set; }

        /// <summary>
        /// Each slot gets its own instance, so editing one minor line never changes another; a
        /// count of zero leaves an empty array.
        /// </summary>
        protected void InitializeMinorLines(int minorLinesCount)
        {
            MinorLines = new ExtendedLevelLine[minorLinesCount];
            for (int i = 0; i < minorLinesCount; ++i)
            {
                MinorLines[i] = new ExtendedLevelLine(); 
            }
        }
    }
}
