/*
 * Visitor given a selection rectangle that returns the chart objects it collects as selected.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public interface ISelectedObjectsVisitor : IChartObjectVisitor
    {
        IEnumerable<IChartObject> SelectedObjects { get; }

        Rectangle Selection { get; set; }
    }
}
