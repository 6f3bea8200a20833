using System;
using System.Xml.Serialization;
using IxneDor.Computation;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Trend line by angle
    /// </summary>
    /// <seealso cref="TrendLine" />
    public class TrendLineByAngle : TrendLine
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal line visible.
        /// </summary>
        /// <remarks>
        /// Just UI for chart widget. xml serialization not needed.
        /// </remarks>
        /// <value>
        ///   <c>true</c> if this instance is horizontal line visible; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool IsHorizontalLineVisible { get; set; }

        /// <summary>
        /// Gets or sets the angle label visibility. Can override style.
        /// </summary>
        /// <value>
        /// The is angle label visible.
        /// </value>
        public bool? IsAngleLabelVisible { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendLineByAngle" /> class.
        /// </summary>
        public TrendLineByAngle()
        {
            IsHorizontalLineVisible = false;
        }

        /// <summary>
        /// Gets the angle in degrees between the start and end points.
        /// </summary>
        public int GetAngle(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            var startPoint = StartPoint.ToPoint(xTransformationService, yTransformationService);
            var endPoint = EndPoint.ToPoint(xTransformationService, yTransformationService);

            // Compares whole pixels so nearly vertical lines do not go through Atan2 with a tiny X
            // step.
            if ((int)endPoint.X == (int)startPoint.X)
            {
                // Screen Y grows downward, so a smaller end Y means pointing up, 90 degrees.
                if ((int)endPoint.Y < (int)startPoint.Y)
                {
                    return 90;
                }
                return 270;
            }

            double rad = Math.Atan2(endPoint.Y - startPoint.Y, endPoint.X - startPoint.X);
            double degree = rad * 180.0 / Math.PI;
            // Converts the screen angle to a counter-clockwise 0 to 360 range; -45 becomes 45, and
            // 45 becomes 315.
            degree = degree < 0 ? Math.Abs(degree) : 360 - degree;

            return (int)Math.Round(degree);
        }

        /// <summary>
        /// Gets the template alert.
        /// </summary>
        /// <returns></returns>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.ChartLines.TrendLineByAngle;
        }

        /// <summary>
        /// Gets a value indicating whether [has custom properties].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has custom properties]; otherwise, <c>false</c>.
        /// </value>
        public override bool HasCustomProperties => base.HasCustomProperties || IsAngleLabelVisible != null;

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitTrendLineByAngle(this);
        }
    }
}
