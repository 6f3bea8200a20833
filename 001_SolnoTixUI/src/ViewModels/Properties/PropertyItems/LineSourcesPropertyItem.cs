/*
 * Selection item listing ten price sources for a line: close, open, high, low, typical and median,
 * followed by the four Ha variants of close, open, high and low. Each label is a localized string
 * found by its key constant. The value type is nullable, so the bound property may hold no source.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Collections.Generic;

    using IxneDor.Core;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.ChartObjects.Implementations.Enums;

    public class LineSourcesPropertyItem : SelectionPropertyItemBase<LineSources?>
    {
        private const string CloseKey = "PropertyItem_LineSources_Close";
        private const string OpenKey = "PropertyItem_LineSources_Open";
        private const string HighKey = "PropertyItem_LineSources_High";
        private const string LowKey = "PropertyItem_LineSources_Low";
        private const string TypicalKey = "PropertyItem_LineSources_Typical";
        private const string MedianKey = "PropertyItem_LineSources_Median";
        private const string HaCloseKey = "PropertyItem_LineSources_HaClose";
        private const string HaOpenKey = "PropertyItem_LineSources_HaOpen";
        private const string HaHighKey = "PropertyItem_LineSources_HaHigh";
        private const string HaLowKey = "PropertyItem_LineSources_HaLow";

        /// <summary>
        /// This is an iterator, so every enumeration builds fresh ItemModel objects and fetches
        /// each label from the current provider at that moment.
        /// </summary>
        public override IEnumerable<ItemModel<LineSources?>> Items
        {
            get
            {
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(CloseKey), LineSources.Close);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(OpenKey), LineSources.Open);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(HighKey), LineSources.High);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(LowKey), LineSources.Low);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(TypicalKey), LineSources.Typical);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(MedianKey), LineSources.Median);
                // The four Ha entries come after the six plain sources. A new source needs its own
                // key constant and a yield line at the position where it should appear.
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(HaCloseKey), LineSources.HaClose);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(HaOpenKey), LineSources.HaOpen);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(HaHighKey), LineSources.HaHigh);
                yield return new ItemModel<LineSources?>(LocalizationRegistry.CurrentProvider.GetString(HaLowKey), LineSources.HaLow);
            }
        }

        /// <summary>
        /// The localizationProvider parameter is a registry. It is handed to the base, and the
        /// Items getter reads it back through LocalizationRegistry.
        /// </summary>
        public LineSourcesPropertyItem(ILocalizationRegistry localizationProvider, System.Func<LineSources?> getter, System.Action<LineSources?> setter, string name)
            : base(localizationProvider, getter, setter, name)
        {
        }
    }
}
