/*
 * Pairs a GDI font with an integer height stored alongside it.
 */
using SolnoTix.Algo.Core;

namespace SolnoTix.Charts.Interfaces
{
    public class FontInfo
    {
        public System.Drawing.Font Font { get; set; }
        public int Height { get; set; }
    }
}
