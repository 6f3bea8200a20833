/*
 * Fibonacci fan settings: shared level lines and font, plus flags for extending the fan lines and
 * showing labels.
 */
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciFanTemplate : IFibonacciObjectTemplate, IAlertHolderTemplate
    {
        bool IsExtendLines
        {
            get;
        }

        bool IsLabelsVisible
        {
            get;
        }
    }
}
