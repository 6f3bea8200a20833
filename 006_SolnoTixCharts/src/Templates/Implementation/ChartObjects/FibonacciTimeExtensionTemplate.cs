/*
 * Fibonacci time extension template with labels shown by default.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciTimeExtensionTemplate : FibonacciObjectTemplate, IFibonacciTimeExtensionTemplate
    {
        public bool IsLabelsVisible { get; set; }

        public FibonacciTimeExtensionTemplate()
        {
            IsLabelsVisible = true;
        }
    }
}
