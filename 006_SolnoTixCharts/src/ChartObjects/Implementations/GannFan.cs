/*
 * A Gann fan made of a base ray from the start point at factor 1 plus eight rays whose rise is a
 * multiple of the base rise, all built by the protected ToLine of GannObjectBase. Minor lines read
 * the base geometry cached by the last factor-1 end point calculation, so the public ToLine has to
 * run before GetMinorLines, with the same services.
 */
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents Gann fan.
    /// </summary>
    public class GannFan : ComplexGannObject
    {
        /// <summary>
        /// Each factor scales the vertical rise of the base ray while its end X stays the same;
        /// with a base rise of 40 px, 2 gives 80 px and 0.25 gives 10 px.
        /// </summary>
        private static readonly decimal[] GannMinorAngleFactors =
        {
            8M,
            4M,
            3M,
            2M,
            0.5M,
            1/3M,
            0.25M,
            0.125M
        };

        /// <summary>
        /// Gets the minor lines.
        /// </summary>
        /// <param name="xTransformationService"></param>
        /// <param name="periodService"></param>
        /// <param name="yTransformationService"> </param>
        /// <param name="sizeService"></param>
        /// <param name="priceDecimalPlaces"> </param>
        /// <returns>
        /// The minor lines.
        /// </returns>
        public override IEnumerable<Line> GetMinorLines(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, ISizeService sizeService, int priceDecimalPlaces)
        {
            // ToArray evaluates all eight rays at once, while the cached base points are still the
            // current ones.
            return GannMinorAngleFactors.Select(factor => ToLine(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, factor)).ToArray();
        }

        public LineExtendings GetGannFanExtending(Line line)
        {
            // Equal X values fall through to Left.
            return line.Point1.X < line.Point2.X ? LineExtendings.Right : LineExtendings.Left;
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitGannFan(this);
        }

        public override IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate)
        {
            return chartTemplate.ChartObjects.GannObjects.GannFan;
        }

        /// <summary>
        /// The main ray uses factor 1, which also refreshes the cached base points that the minor
        /// lines depend on.
        /// </summary>
        public override System.Tuple<Line, LineExtendings> ToLine(IXTransformationService xTransformationService, IPeriodService periodService, IYTransformationService yTransformationService, int priceDecimalPlaces)
        {
            var line = ToLine(xTransformationService, periodService, yTransformationService, priceDecimalPlaces, 1);
            return new System.Tuple<Line, LineExtendings>(line, GetGannFanExtending(line));
        }
    }
}
