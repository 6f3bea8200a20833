using System;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Gann line
    /// </summary>
    public class GannLine : GannObjectBase
    {
        /// <summary>
        /// Null means the template value is used; a set value overrides it.
        /// </summary>
        private LineExtendings? _extending;

        /// <summary>
        /// Gets/sets the extending.
        /// </summary>
        /// <value>
        /// The extending.
        /// </value>
        public LineExtendings Extending
        {
            get
            {
                if (_extending == null)
                {
                    return TemplateService.GetChartObjectTemplates().GannObjects.GannLine.Line.LineExtending;
                }
                return _extending.Value;
            }
            set
            {
                _extending = value;
            }
        }

        /// <summary>
        /// Resets the specified properties to original reference default values
        /// </summary>
        public void Reset()
        {
            // Clearing the override makes the getter fall back to the template again.
            _extending = default(LineExtendings?);
        }

        /// <summary>
        /// Gets a value indicating whether [has custom properties].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has custom properties]; otherwise, <c>false</c>.
        /// </value>
        public override bool HasCustomProperties
        {
            // The override only counts as custom while it is set, even if it equals the template
            // value.
            get { return base.HasCustomProperties || _extending != null; }
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitGannLine(this);
        }

        /// <summary>
        /// Gets the template alert.
        /// </summary>
        /// <returns></returns>
        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.GannObjects.GannLine;
        }

        /// <summary>
        /// Converts to line.
        /// </summary>
        /// <param name="xTransformationService">The x transformation service.</param>
        /// <param name="periodService">The period service.</param>
        /// <param name="yTransformationService">The y transformation service.</param>
        /// <param name="priceDecimalPlaces">The price decimal places.</param>
        /// <returns></returns>
        public override Tuple<Line, LineExtendings> ToLine(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            return new Tuple<Line, LineExtendings>(ToLine(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, 1), Extending);
        }
    }
}
