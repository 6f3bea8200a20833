/*
 * Visitor that carries the object parts an operation should act on.
 */
namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public interface IPartAwareVisitor : IChartObjectVisitor
    {
        IChartObjectPart[] AffectedParts { get; set; }
    }
}
