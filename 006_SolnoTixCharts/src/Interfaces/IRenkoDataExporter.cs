namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Exports the bricks of a Renko chart.
    /// </summary>
    public interface IRenkoDataExporter : IDataExporter
    {
    }
}
