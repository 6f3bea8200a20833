namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Every helper an algorithm uses, in one object: indicator formulas, analysis tools, data
    /// arrays, maths, logic, bar data and trading. Algorithm hands it out through narrower views.
    /// </summary>
    public interface IAllUtility : IIndicatorUtility, IAnalysisToolsUtility, IDataArrayUtility, IMathUtility, ILogicalUtility, IDataUtility, ITradingInfoUtility, ITradingUtility
    {
    }
}
