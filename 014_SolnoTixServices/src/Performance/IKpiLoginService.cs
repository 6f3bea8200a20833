namespace SolnoTix.Services.Performance
{
    /// <summary>
    /// Times the login and reports it under the Login metric.
    /// </summary>
    public interface IKpiLoginService : IKpiServiceBase
    {
    }
}
