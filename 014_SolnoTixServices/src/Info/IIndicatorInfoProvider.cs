namespace SolnoTix.Services.Info
{
    /// <summary>
    /// Usage information of the indicators (how often added, whether in the quick list).
    /// </summary>
    public interface IIndicatorInfoProvider : IInfoProvider
    {
    }
}
