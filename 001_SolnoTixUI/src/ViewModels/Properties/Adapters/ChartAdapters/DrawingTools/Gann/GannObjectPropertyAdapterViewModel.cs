/*
 * Base for Gann object editors. It supplies InitializeCalculations, which adds scale, run, start
 * value and start date items, plus a group title for them, to the property list. That method does
 * not call base.Initialize, so derived Initialize methods call it themselves, after
 * InitializeAlert and before base.Initialize. Every numeric setter drops null input and leaves the
 * model unchanged.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Gann
{
    public abstract class GannObjectPropertyAdapterViewModel<T> : ChartLinePropertyAdapterViewModel<T, ILineTemplate> where T: GannObjectBase
    {
        private const string StartDateKey = "GannObjectProperty_StartDate";
        private const string StartValueKey = "GannObjectProperty_StartValue";
        private const string RunKey = "GannObjectProperty_Run";
        private const string GroupCalculationsKey = "GannObjectProperty_GroupCalculations";

        /// <summary>
        /// Run is limited to 1 through 1000 in the editor, and the start value to 0 through 100000.
        /// </summary>
        private const int MinRun = 1;
        private const int MaxRun = 1000;

        private const double MinValue = 0;
        private const double MaxValue = 100000;

        protected GannObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) 
        : base(localizationRegistry)
        { }

        protected void InitializeCalculations()
        {
            // Scale gets a range as wide as decimal allows. Its step and display format follow
            // DecimalPlaces through PipsHelper.ToPipSize and DataFormatter.
            AddItems(new ItemBase[]
            {
                new NumericPropertyItem(LocalizationRegistry, () => (double?)Model.Scale, value =>
                {
                    if (value.HasValue) Model.Scale = (decimal)value.Value;
                }, "ChartPropertiesConstants_ChartObjects_BaseScale"){
                    MinValue = (double)decimal.MinValue, 
                    MaxValue = (double)decimal.MaxValue, 
                    Increment = (double)PipsHelper.ToPipSize(DecimalPlaces),
                    FormatInfo = DataFormatter.GetNumberFormat(DecimalPlaces)
                },
                new NumericPropertyItem(LocalizationRegistry, () => Model.Run, value =>
                {
                    // The cast truncates toward zero, so 12.9 becomes a run of 12.
                    if (value.HasValue) Model.Run = (int) value.Value;
                }, RunKey)
                {
                    MinValue = MinRun,
                    MaxValue = MaxRun
                },
                new NumericPropertyItem(LocalizationRegistry, () => (double?)Model.StartPoint.Value, value =>
                {
                    // Changes only the value of StartPoint; its date is edited separately by the
                    // next item.
                    if (value.HasValue) Model.StartPoint.Value = (decimal)value.Value;
                }, StartValueKey)
                {
                    MinValue = MinValue, 
                    MaxValue = MaxValue, 
                    Increment = (double)PipsHelper.ToPipSize(DecimalPlaces),
                    FormatInfo = DataFormatter.GetNumberFormat(DecimalPlaces)
                },
                new DateTimePropertyItem(LocalizationRegistry,() => Model.StartPoint.Date, value => Model.StartPoint.Date = value, StartDateKey),
                new GroupTitlePropertyItem(LocalizationRegistry, GroupCalculationsKey)
            });
        }
    }
}
