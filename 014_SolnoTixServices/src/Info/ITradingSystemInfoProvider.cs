namespace SolnoTix.Services.Info
{
    /// <summary>
    /// Usage information of the trading systems (how often added, whether in the quick list).
    /// </summary>
    public interface ITradingSystemInfoProvider : IInfoProvider
    {
    }
}
