/*
 * Base for property editors of two-point lines. It adds a line-extension choice plus value and
 * date items for the end and start points, then hands over to the chart-line base. Initialize adds
 * the alert items first. CommonInitialize is kept separate so subclasses can add their own items
 * between the alert items and the common ones, as the trend line editor does.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    public abstract class VectorChartLinePropertyAdapterViewModel<TObject, TTemplate> : ChartLinePropertyAdapterViewModel<TObject, TTemplate> where TObject: VectorChartLine
                                                                                      where TTemplate: IExtendibleLineTemplate
    {
        private const string StartValueKey = "VectorChartLineProperty_StartValue";
        private const string EndValueKey = "VectorChartLineProperty_EndValue";
        private const string StartDateKey = "VectorChartLineProperty_StartDate";
        private const string EndDateKey = "VectorChartLineProperty_EndDate";

        protected VectorChartLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        { }

        public override void Initialize()
        {
            InitializeAlert(Model);
            CommonInitialize();
        }

        /// <summary>
        /// Ends by calling the chart-line base's Initialize, so a subclass that calls this instead
        /// of Initialize still gets those base items.
        /// </summary>
        protected void CommonInitialize()
        { 
            // Extension falls back to the template's LineExtending while the model has none. The
            // end-point items are listed before the start-point ones.
            AddItems(string.Empty, string.Empty, new ItemBase[]
            {
                new LineExtendingsPropertyItem(LocalizationRegistry, () => Model.LineExtending ?? Template.LineExtending, value => Model.LineExtending = value, "ChartPropertiesConstants_ChartObjects_LineExtending"),

                #region Start/End Properties

                new NumericPropertyItem(LocalizationRegistry, () => (double?)Model.EndPoint.Value, value =>
                {
                    if (value.HasValue) Model.EndPoint.Value = (decimal)value.Value;
                }, EndValueKey){
                    // Both point values are bounded to 0 through 100000, with a step and format
                    // taken from DecimalPlaces. A null entry is ignored, while dates are written
                    // without any check.
                    MinValue = 0, 
                    MaxValue = 100000, 
                    Increment = (double)PipsHelper.ToPipSize(DecimalPlaces),
                    FormatInfo = DataFormatter.GetNumberFormat(DecimalPlaces)
                },

                new DateTimePropertyItem(LocalizationRegistry, () => Model.EndPoint.Date, value => Model.EndPoint.Date = value, EndDateKey),

                new NumericPropertyItem(LocalizationRegistry, () => (double?)Model.StartPoint.Value, value =>
                {
                    if (value.HasValue) Model.StartPoint.Value = (decimal)value.Value;
                }, StartValueKey){
                    MinValue = 0, 
                    MaxValue = 100000, 
                    Increment = (double)PipsHelper.ToPipSize(DecimalPlaces),
                    FormatInfo = DataFormatter.GetNumberFormat(DecimalPlaces)
                },

                new DateTimePropertyItem(LocalizationRegistry, () => Model.StartPoint.Date, value => Model.StartPoint.Date = value, StartDateKey),

                #endregion Start/End Properties
            });

            base.Initialize();
        }        
    }
}
