namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Exports the bars of a point and figure chart, to a text file or to Excel.
    /// </summary>
    public interface IPointFiguresExporter : IDataExporter
    {
    }
}
