namespace CydaFen.DeveloperModule.Business.Indicators
{
    /// <summary>
    /// Compiles, displays and publishes indicator packages (package type Indicator).
    /// </summary>
    public interface IIndicatorManager : IAlgoManager
    {
    }
}
