/*
 * Fibonacci arc settings: the shared level lines and font, plus flags for full arcs and label
 * visibility.
 */
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciArcTemplate : IFibonacciObjectTemplate, IAlertHolderTemplate
    {
        bool IsFull
        {
            get;
        }

        bool IsLabelsVisible
        {
            get;
        }
    }
}
