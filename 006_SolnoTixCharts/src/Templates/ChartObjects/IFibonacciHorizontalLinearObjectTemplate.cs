/*
 * Template shared by the retracement and expansion tools. Three independent LineExtendings values
 * set extension separately for percent labels, price labels and the level lines themselves.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IFibonacciHorizontalLinearObjectTemplate : IFibonacciObjectTemplate, IAlertHolderTemplate
    {
        LineExtendings PercentsExtending
        {
            get;
        }

        LineExtendings PricesExtending
        {
            get;
        }

        LineExtendings LinesExtending
        {
            get;
        }
    }
}
