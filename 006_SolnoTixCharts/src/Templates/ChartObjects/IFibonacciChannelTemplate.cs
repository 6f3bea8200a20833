/*
 * Fibonacci channel settings: the shared level lines and font, plus a LineExtendings value for the
 * lines and a label visibility flag.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciChannelTemplate : IFibonacciObjectTemplate, IAlertHolderTemplate
    {
        LineExtendings LinesExtending
        {
            get;
        }

        bool IsLabelsVisible
        {
            get;
        }
    }
}
