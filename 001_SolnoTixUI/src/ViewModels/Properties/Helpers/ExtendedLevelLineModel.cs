/*
 * An editable model of one chart level line. Nullable fields hold values that may be unset, and
 * the two flags tell the editor whether visibility and value may be changed. Color is a
 * System.Drawing color and is shown to color editors through ColorPropertyItem, which converts it
 * to and from a media-based ColorModel.
 */
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

using System;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing;

using GALVENO.UI.Helpers;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public class ExtendedLevelLineModel : ICloneable
    {
        #region Public properties

        public string Name { get; set; }
        public bool? Visibility { get; set; }
        public bool IsVisibilityEnabled { get; set; }
        public double? Value { get; set; }
        public bool IsValueEnabled { get; set; }
        public Color? Color { get; set; }
        public ColorPropertyItem ColorPropertyItem { get; set; }
        public double? Width { get; set; }
        /// <summary>
        /// A number format with zero decimals from the shared formatter, used to show the width.
        /// </summary>
        public NumberFormatInfo WidthFormat { get { return SolnoTix.DataFormatter.GetNumberFormat(0); } }
        public DashStyle? Style { get; set; }

        #endregion

        #region Constructors

        public ExtendedLevelLineModel()
        {
            // The getter wraps the current Color each time it is read, and the setter writes back
            // only when the editor supplies a non-null color.
            ColorPropertyItem = new ColorPropertyItem(null, () => GetColor(Color), value => UpdateColor(value, c => Color = c), string.Empty);
        }

        #endregion

        #region Private static methods

        private static ColorModel GetColor(Color? color)
        {
            if (color.HasValue)
            {
                return new ColorModel { Color = ColorHelper.ToMediaColor(color.Value) };
            }

            // With no color set the editor receives null rather than a default color.
            return null;
        }

        private static void UpdateColor(ColorModel value, Action<Color> setter)
        {
            // Clearing the color in the editor leaves the existing Color unchanged.
            if (value != null)
            {
                setter(ColorHelper.ToDrawingColor(value.Color));
            }
        }

        #endregion

        public object Clone()
        {
            // ColorPropertyItem is not copied, because the clone's constructor already created one
            // bound to the clone's own Color.
            var clone = new ExtendedLevelLineModel
            {
                Style = Style,
                Width = Width,
                Color = Color,
                IsValueEnabled = IsValueEnabled,
                IsVisibilityEnabled = IsVisibilityEnabled,
                Visibility = Visibility,
                Name = Name,
                Value = Value
            };

            clone.ColorPropertyItem.Set();
            return clone;
        }
    }
}
