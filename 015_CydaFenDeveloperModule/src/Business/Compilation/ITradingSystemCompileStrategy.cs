namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Compile strategy for trading-system packages (every package type other than Indicator).
    /// </summary>
    public interface ITradingSystemCompileStrategy : ICompileStrategy
    {
    }
}
