/*
 * Styling for the chart rulers: background and line colors, label font and vertical ruler width.
 */
namespace SolnoTix.Charts.Templates
{
    using System.Drawing;

    public interface IRulerTemplate
    {
        Color BackgroundColor { get; }

        Color LineColor { get; }

        IFontTemplate Font { get; }

        int VeriticalRulerWidth { get; }
    }
}
