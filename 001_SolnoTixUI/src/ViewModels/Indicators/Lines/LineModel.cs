/*
 * Holds the width, style and color of one chart line for editing. The values come from defaults,
 * from an ILine or from an ILineTemplate, and subclasses write them back to a LineTemplate through
 * Set. Every constructor builds ColorItem, which reads and writes Color through its two lambdas,
 * so Update and Set both depend on it being non-null.
 */
using System.Drawing;
using GALVENO.UI.Helpers;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Indicators.Lines
{
    public class LineModel
    {
        internal const int DefaultWidth = 1;
        internal const LineStyle DefaultLineStyle = LineStyle.Solid;
        internal static readonly Color DefaultColor = Color.Red;

        public int Width { get; set; }
        public LineStyle Style { get; set; }
        public Color Color { get; set; }
        public ColorPropertyItem ColorItem { get; set; }

        public LineModel()
        {
            Width = DefaultWidth;
            Style = DefaultLineStyle;
            Color = DefaultColor;
            SetColor();
        }

        public LineModel(ILine line)
        {
            Width = line.Thickness;
            Style = line.Style;
            Color = line.Color.ToColor();
            SetColor();
        }

        public LineModel(ILineTemplate template)
        {
            Width = template.Width;
            Style = template.Style.ToLineStyle();
            Color = template.Color;
            SetColor();
        }

        public void Update(ILineTemplate lineTemplate)
        {
            if (lineTemplate == null)
                return;
            Width = lineTemplate.Width;
            Color = lineTemplate.Color;
            Style = lineTemplate.Style.ToLineStyle();
            // The existing ColorItem is kept, and Set is called after Color has changed, in the
            // same order as in SetColor.
            ColorItem.Set();
        }

        protected void Set(LineTemplate template)
        {
            // ColorItem.Update runs before Color is copied, so the template gets whatever Color
            // holds after the item's update.
            ColorItem.Update();
            template.Color = Color;
            template.Style = Style.ToDashStyle();
            template.Width = Width;
        }

        protected void SetColor()
        {
            // The getter wraps the current Color as a media color and the setter converts it back,
            // so the item works on this instance's Color rather than on its own copy.
            ColorItem = new ColorPropertyItem(null, () => new SolnoTix.UI.ViewModels.Properties.ColorModel { Color = Color.ToMediaColor() }, val => Color = val.Color.ToDrawingColor(), string.Empty);
            ColorItem.Set();
        }
    }
}
