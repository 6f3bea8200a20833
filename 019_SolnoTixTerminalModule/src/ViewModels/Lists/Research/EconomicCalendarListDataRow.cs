/*
 * Wraps one EconomicCalendarData record as a list row. The constructor copies the record's fields
 * once, builds a combined description, and formats the release date through the formatter it
 * keeps. Only the formatted date raises change notification, and it is rebuilt from the stored
 * ReleaseDate whenever the localization-changed hook runs.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Research
{
    #region Using

    using System;
    using IxneDor;
    using IxneDor.Helpers;
    using IxneDor.Interfaces;
    using GALVENO.Services.Localization;

    using ForexTrader.Services.Data;
    using SolnoTix.Interfaces;

    #endregion Using

    public class EconomicCalendarListDataRow : LocalizableObject
    {
        /// <summary>
        /// Kept after construction only so that the release date can be formatted again on a
        /// localization change.
        /// </summary>
        private readonly IDataFormatter _dataFormatter;

        internal static readonly string ReleaseDateValuePropertyName = PropertyName.For<EconomicCalendarListDataRow>(p => p.ReleaseDateValue);
        private string _releaseDateValue;

        public DateTime ReleaseDate { get; private set; }

        public string ReleaseDateValue
        {
            get { return _releaseDateValue; }
            private set { Set(ref _releaseDateValue, value, ReleaseDateValuePropertyName); }
        }

        public string Event { get; private set; }

        public string Impact { get; private set; }

        public string Actual { get; private set; }

        public string Previous { get; private set; }

        public string Forecast { get; private set; }

        public string FullDescription { get; private set; }

        public EconomicCalendarListDataRow(EconomicCalendarData data, IDataFormatter formatter, IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            _dataFormatter = formatter;

            this.ReleaseDate = data.ReleaseDate;
            this.Event = data.Event;
            this.Impact = data.Impact;
            this.Actual = data.Actual;
            this.Forecast = data.Forecast;
            this.Previous = data.Previous;
            // The headings are fixed text and only the two inserted values come from the record; a
            // null Definition or Description becomes an empty string under string.Format.
            this.FullDescription = string.Format("<b>Definition</b><br/><br/>{0}<br/><br/><b>Why this is important</b><br/>{1}", data.Definition,
                                             data.Description);
            this.ReleaseDateValue = formatter.FormatDate(data.ReleaseDate);
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // The raw ReleaseDate is never changed, so it can be formatted again here; the other
            // text fields are not refreshed.
            ReleaseDateValue = _dataFormatter.FormatDate(ReleaseDate);
        }
    }
}
