using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    public abstract class VectorChartLine : ChartLine, IAlertHolder
    {
        protected VectorChartLine()
        {
            StartPoint = new ChartPoint();
            EndPoint = new ChartPoint();
            StartPointPart = new ChartObjectPart(this);
            EndPointPart = new ChartObjectPart(this);
            Alert = new AlertInfo();
        }

        /// <summary>
        /// Gets the start point part. 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart StartPointPart { get; private set; }

        /// <summary>
        /// Gets the end point part.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IChartObjectPart EndPointPart { get; private set; }

        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public ChartPoint StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the second point.
        /// </summary>
        /// <value>
        /// The second point.
        /// </value>
        public ChartPoint EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the line extending.
        /// </summary>
        /// <value>
        /// The line extending.
        /// </value>
        public LineExtendings? LineExtending { get; set; }

        /// <summary>
        /// Gets or sets the alert.
        /// </summary>
        /// <value>
        /// The alert.
        /// </value>
        public AlertInfo Alert { get; set; }

        /// <summary>
        /// A line whose start and end coincide has no direction and is invalid.
        /// </summary>
        public override bool IsValid
        {
            get { return base.IsValid && !StartPoint.Equals(EndPoint); }
        }

        public override bool HasCustomProperties
        {
            // A set extending or a changed alert also means the line differs from the template.
            get { return base.HasCustomProperties || LineExtending.HasValue || Alert.HasCustomProperties(); }
        }

        public abstract IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate);
    }
}
