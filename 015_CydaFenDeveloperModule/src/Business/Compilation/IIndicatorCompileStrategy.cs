namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Compile strategy for indicator packages (package type AnalysisTechnique).
    /// </summary>
    public interface IIndicatorCompileStrategy : ICompileStrategy
    {
    }
}
