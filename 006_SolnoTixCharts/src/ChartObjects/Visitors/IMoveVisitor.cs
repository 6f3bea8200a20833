/*
 * Visitor carrying a move offset in DeltaX and DeltaY, plus a WPF point.
 */
using System.Windows;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public interface IMoveVisitor : IPartAwareVisitor
    {
        double DeltaX { get; set; }

        double DeltaY { get; set; }

        Point Point { get; set; }
    }
}
