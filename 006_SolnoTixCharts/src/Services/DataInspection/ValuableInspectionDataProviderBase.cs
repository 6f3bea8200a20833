/*
 * Base for providers whose main group starts with date, time and cursor-value rows. FillData
 * relabels those rows and shows the value row only while TrackCursorMovements is on. For the bar
 * under the cursor it splits the bar date into local date and time, except for timeless periods,
 * where the date is shown without a time and the time row is hidden. Subclasses append their own
 * items to MainGroup and call base.FillData before filling them.
 */
namespace SolnoTix.Charts.Services.DataInspection
{
    using System.Collections.Generic;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Enums;

    public abstract class ValuableInspectionDataProviderBase : InspectionDataProviderBase
    {
        #region Fields

        protected readonly DataItemGroup MainGroup;

        public const  string DateKey = "DataInspection_Date";
        public const string TimeKey = "DataInspection_Time";
        public const string ValueKey = "DataInspection_Value";

        private readonly DataItem _dateItem = new DataItem();
        private readonly DataItem _timeItem = new DataItem();
        private readonly DataItem _valueItem = new DataItem();

        #endregion

        #region Ctors

        protected ValuableInspectionDataProviderBase(ILocalizationRegistry localizationRegistry, IModelTracker modelTracker)
            : base(localizationRegistry, modelTracker)
        {
            // The three shared items are placed first, in date, time, value order. Derived
            // providers add their rows after these.
            MainGroup = new DataItemGroup(new IDataItem[] { _dateItem, _timeItem, _valueItem });
        }

        #endregion

        #region Overrides of InspectionDataProviderBase

        protected override void GetGroups(IList<IDataItemGroup> list)
        {
            list.Add(MainGroup);
        }

        #endregion

        #region Protected overriden methods

        protected override void FillData()
        {
            base.FillData();

            _dateItem.Name = GetString(DateKey);
            _timeItem.Name = GetString(TimeKey);
            _valueItem.Name = GetString(ValueKey);

            if (Properties.TrackCursorMovements)
            {
                // The value row shows the price at the cursor, held in Value.
                _valueItem.Value = GetPrice(Value);
                _valueItem.IsVisible = true;
            }
            else
            {
                // Only visibility changes here, so the last value text stays in the item while it
                // is hidden.
                _valueItem.IsVisible = false;
            }

            if (IsBarIndexValid)
            {
                var bar = Model.Bars[BarIndex];

                // Timeless periods show the date without a time and hide the time row.
                if (Model.Period.IsTimeLessPeriod())
                {
                    _timeItem.Value = EmptyString;
                    _timeItem.IsVisible = false;
                    _dateItem.Value = Formatter.FormatDateWithoutTime(bar.Date);
                }
                else
                {
                    // After conversion to local time, "d" and "T" are the standard short-date and
                    // long-time patterns of the current culture.
                    var date = Formatter.ConvertToLocalTime(bar.Date);
                    _dateItem.Value = date.Date.ToString("d");
                    _timeItem.IsVisible = true;
                    _timeItem.Value = date.ToString("T");
                }
            }
            else
            {
                // With no valid bar both texts are blanked, but the time row keeps whatever
                // visibility it last had.
                _dateItem.Value = EmptyString;
                _timeItem.Value = EmptyString;
            }
        }

        #endregion
    }
}
