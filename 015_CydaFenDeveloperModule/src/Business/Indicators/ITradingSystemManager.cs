namespace CydaFen.DeveloperModule.Business.Indicators
{
    /// <summary>
    /// Compiles, displays and publishes trading-system packages.
    /// </summary>
    public interface ITradingSystemManager : IAlgoManager
    {
    }
}
