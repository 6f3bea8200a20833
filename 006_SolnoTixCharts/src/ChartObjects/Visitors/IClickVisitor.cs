namespace SolnoTix.Charts.ChartObjects.Visitors
{
    /// <summary>
    /// Visits the chart objects that were clicked without being moved.
    /// </summary>
    public interface IClickVisitor : IPartAwareVisitor
    {
    }
}
