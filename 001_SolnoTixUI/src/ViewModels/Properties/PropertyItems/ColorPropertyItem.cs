/*
 * Color item with a preview brush. Example gives the chosen color's brush, or NullValueBrush while
 * no color is chosen. Setting Value raises a change for Example so the preview updates.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Windows.Media;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class ColorPropertyItem : PropertyItem<ColorModel>
    {
        public Brush Example
        {
            get
            {
                return Value != null ? Value.Brush : NullValueBrush;
            }
        }

        /// <summary>
        /// This can be set directly without a ColorModel, as the grid adapter does with the default
        /// settings' brushes.
        /// </summary>
        public Brush NullValueBrush { get; set; }

        public override ColorModel NullValue
        {
            get { return base.NullValue; }
            set
            {
                base.NullValue = value;
                // A null NullValue leaves any brush that was already assigned in place.
                if (value != null)
                {
                    NullValueBrush = value.Brush;
                }
            }
        }

        public override ColorModel Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;

                OnPropertyChanged(nameof(Example));
            }
        }

        public ColorPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<ColorModel> getter, System.Action<ColorModel> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
