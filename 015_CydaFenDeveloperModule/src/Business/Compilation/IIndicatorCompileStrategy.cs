namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Compile strategy for indicator packages (package type Indicator).
    /// </summary>
    public interface IIndicatorCompileStrategy : ICompileStrategy
    {
    }
}
