/*
 * Line with alert settings and a LineExtendings value; trend, Gann and equidistant-channel
 * templates reuse it.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IExtendibleLineTemplate : ILineTemplate, IAlertHolderTemplate
    {
        LineExtendings LineExtending
        {
            get;
        }
    }
}
