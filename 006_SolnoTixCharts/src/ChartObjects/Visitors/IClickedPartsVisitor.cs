/*
 * Visitor given a click point that reports back which object part was hit.
 */
using System.Drawing;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public interface IClickedPartsVisitor : IChartObjectVisitor
    {
        IChartObjectPart AffectedPart { get; }

        Point ClickPoint { get; set; }
    }
}
