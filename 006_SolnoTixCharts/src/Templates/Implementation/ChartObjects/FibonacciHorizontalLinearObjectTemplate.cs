/*
 * Template for horizontal Fibonacci level drawings, with separate extension modes for percent
 * labels, price labels and the lines themselves. Labels extend Left and lines None by default.
 * FibonacciObjectTemplates uses this class for both retracement and expansion.
 */
using System.Drawing.Drawing2D;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class FibonacciHorizontalLinearObjectTemplate : FibonacciObjectTemplate, IFibonacciHorizontalLinearObjectTemplate
    {
        public LineExtendings PercentsExtending { get; set; }

        public LineExtendings PricesExtending { get; set; }

        public LineExtendings LinesExtending { get; set; }

        public FibonacciHorizontalLinearObjectTemplate()
        {
            PercentsExtending = LineExtendings.Left;
            PricesExtending = LineExtendings.Left;
            LinesExtending = LineExtendings.None;
        }
    }
}
