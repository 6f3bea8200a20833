namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines API to logical operation
    /// </summary>
    public interface ILogicalUtility
    {
        /// <summary>
        /// Evaluate condition and return value depending on logical result
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="trueValue"></param>
        /// <param name="falseValue"></param>
        /// <returns></returns>
        double If(double condition, double trueValue, double falseValue);
    }
}
