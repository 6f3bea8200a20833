/*
 * Symbol styling: a read-only color and a SymbolSize that, unlike the color, can be set.
 */
using System.Drawing;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ISymbolTemplate
    {
        Color Color
        {
            get;
        }

        SymbolSize Size
        {
            get;
            set;
        }
    }
}
