namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Compiles the code packages of trading systems.
    /// </summary>
    public interface ITradingSystemCompileStrategy : ICompileStrategy
    {
    }
}
