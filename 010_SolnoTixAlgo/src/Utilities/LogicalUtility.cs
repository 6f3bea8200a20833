/*
 * Picks trueValue when the condition is nonzero and not NaN, and falseValue otherwise.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class LogicalUtility : ILogicalUtility
    {
        public double If(double condition, double trueValue, double falseValue)
        {
            return condition.ToBool() ? trueValue : falseValue;
        }
    }
}
