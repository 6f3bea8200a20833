/*
 * Fibonacci base: alerts, a label font typed as the concrete FontTemplate class, a major line
 * style and an array of value-and-visibility level lines.
 */
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.Charts.Templates.Interfaces.ChartObjects
{
    public interface IFibonacciObjectTemplate : IAlertHolderTemplate
    {
        FontTemplate LabelFont
        {
            get;
        }

        ILineTemplate MajorLine
        {
            get;
        }

        IExtendedLevelLineTemplate[] MinorLines
        {
            get;
        }
    }
}
