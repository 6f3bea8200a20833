/*
 * Colors for rising and falling bars plus a settable line width.
 */
using System.Drawing;

namespace SolnoTix.Charts.Templates
{
    public interface IBarTemplate
    {
        Color UpColor { get; }
        Color DownColor { get; }

        int LineWidth { get; set; }
    }
}
