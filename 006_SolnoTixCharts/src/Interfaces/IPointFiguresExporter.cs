namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Exports the columns of a point and figure chart.
    /// </summary>
    public interface IPointFiguresExporter : IDataExporter
    {
    }
}
