namespace SolnoTix.Charts.ChartObjects.Visitors
{
    /// <summary>
    /// Visits the dragged chart objects once a move ends, so each stores its new position.
    /// </summary>
    public interface IMoveCompletedVisitor : IPartAwareVisitor
    {
    }
}
