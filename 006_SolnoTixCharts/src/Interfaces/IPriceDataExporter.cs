namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Exports the bars of a price (time-based) chart.
    /// </summary>
    public interface IPriceDataExporter : IDataExporter
    {
    }
}
