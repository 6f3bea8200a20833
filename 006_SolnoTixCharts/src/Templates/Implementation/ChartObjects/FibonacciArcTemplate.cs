/*
 * Fibonacci arc template: half arcs by default (IsFull false), with labels shown.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciArcTemplate : FibonacciObjectTemplate, IFibonacciArcTemplate
    {
        public bool IsFull { get; set; }

        public bool IsLabelsVisible { get; set; }

        public FibonacciArcTemplate()
        {
            IsFull = false;
            IsLabelsVisible = true;
        }
    }
}
