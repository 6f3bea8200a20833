namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Compiles the code packages of indicators (analysis techniques).
    /// </summary>
    public interface IIndicatorCompileStrategy : ICompileStrategy
    {
    }
}
