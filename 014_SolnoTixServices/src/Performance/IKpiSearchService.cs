namespace SolnoTix.Services.Performance
{
    /// <summary>
    /// Times a market search and reports it under the Search metric.
    /// </summary>
    public interface IKpiSearchService : IKpiServiceBase
    {
    }
}
