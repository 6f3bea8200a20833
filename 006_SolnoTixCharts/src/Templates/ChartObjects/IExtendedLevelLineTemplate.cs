/*
 * Styled level line with value and visibility; Fibonacci templates hold arrays of these.
 */
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IExtendedLevelLineTemplate : ILineTemplate
    {
        double Value
        {
            get;
        }

        bool Visibility
        {
            get;
        }
    }
}
