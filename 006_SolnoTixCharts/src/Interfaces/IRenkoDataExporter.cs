namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Exports the bars of a Renko chart, to a text file or to Excel.
    /// </summary>
    public interface IRenkoDataExporter : IDataExporter
    {
    }
}
