/*
 * Fibonacci fan template: lines not extended by default, labels shown.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciFanTemplate : FibonacciObjectTemplate, IFibonacciFanTemplate
    {
        public bool IsExtendLines { get; set; }

        public bool IsLabelsVisible { get; set; }

        public FibonacciFanTemplate()
        {
            IsExtendLines = false;
            IsLabelsVisible = true;
        }
    }
}
