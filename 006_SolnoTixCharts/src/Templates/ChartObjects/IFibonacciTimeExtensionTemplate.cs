/*
 * Adds only a label visibility flag; the Andrews pitchfork template also reuses this type.
 */
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciTimeExtensionTemplate : IFibonacciObjectTemplate, IAlertHolderTemplate
    {
        bool IsLabelsVisible
        {
            get;
        }
    }
}
