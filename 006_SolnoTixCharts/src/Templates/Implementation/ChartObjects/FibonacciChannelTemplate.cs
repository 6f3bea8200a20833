/*
 * Fibonacci channel template: lines not extended (None) and labels shown. Level lines and fonts
 * come from FibonacciObjectTemplate.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciChannelTemplate : FibonacciObjectTemplate, IFibonacciChannelTemplate
    {
        public LineExtendings LinesExtending { get; set; }

        public bool IsLabelsVisible { get; set; }

        public FibonacciChannelTemplate()
        {
            LinesExtending = LineExtendings.None;
            IsLabelsVisible = true;
        }
    }
}
