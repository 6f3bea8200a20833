/*
 * Edits a horizontal line. Initialize sets up the alert for the line, adds a numeric item for the
 * line's price value, and then runs the shared line initialization, which appends the style,
 * width, colour and title items. Defaults come from the horizontal line template.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    /// <summary>
    /// Updated horizontal line property adapter view model.
    /// </summary>
    public sealed class HorizontalLinePropertyAdapterViewModel : ChartLinePropertyAdapterViewModel<HorizontalLine, ILineTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalLinePropertyAdapterViewModel" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public HorizontalLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Gets the key of the group title
        /// </summary>
        protected override string GroupTitleKey
        {
            // This key goes to the group title item that the shared line initialization adds.
            get { return "ChartPropertiesConstants_ChartObjects_HorizontalLine"; }
        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns></returns>
        protected override ILineTemplate GetTemplate()
        {
            // Style, width and colour fall back to this template while the model's values are
            // null.
            return Templates.ChartLines.HorizontalLine;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The alert is set up with this model before any items are added.
            InitializeAlert(Model);
            // The value item has no template fallback. It shows the model's decimal Value as a
            // double and writes edits back as decimal.
            AddItems(new ItemBase[]
                        {
                            new NumericPropertyItem(LocalizationRegistry, () => (double)Model.Value, value =>
                                                                                        {
                                                                                            // A cleared field gives null, which is ignored, so
                                                                                            // Model.Value keeps its last value instead of
                                                                                            // becoming empty.
                                                                                            if (value.HasValue)
                                                                                                Model.Value = (decimal)value.Value;
                                                                                        }, "ChartPropertiesConstants_ChartObjects_Value")
                                                                                        {
                                                                                            // Both the display format and the spinner step come
                                                                                            // from DecimalPlaces: the number format for that
                                                                                            // many places, and the pip size for it as the
                                                                                            // increment. Input is limited to 0–100000.
                                                                                            FormatInfo = DataFormatter.GetNumberFormat(DecimalPlaces),
                                                                                            Increment = (double) PipsHelper.ToPipSize(DecimalPlaces),
                                                                                            MinValue = 0,
                                                                                            MaxValue = 100000
                                                                                        }
                        });

            // This appends the style, width, colour and group title items after the value item.
            base.Initialize();
        }
    }
}
