/*
 * Fills data inspection for Renko bars. It adds box number, box high and box low rows to the base
 * date, time and value rows, and builds a one-line bar text. Box numbers count back from the
 * newest bar as bar count minus index. With 10 bars, index 9 is box 1 and index 0 is box 10.
 */
namespace SolnoTix.Charts.Services.DataInspection
{
    using System.Collections.Generic;
    using IxneDor.Algo.Interfaces;
    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Data;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Interfaces;

    public class RenkoInspectionDataProvider : ValuableInspectionDataProviderBase
    {
        #region Fields

        private readonly DataItem _itemNumber = new DataItem();
        private readonly DataItem _itemHi = new DataItem();
        private readonly DataItem _itemLow = new DataItem();

        internal const string NumberKey = "RenkoInspectionDataProvider_BoxNumber";
        internal const string HighKey = "RenkoInspectionDataProvider_BoxHi";
        internal const string LowKey = "RenkoInspectionDataProvider_BoxLow";
        internal const string InspectionKey = "RenkoInspectionDataProvider_BarText";
        internal const string InspectionCrosshairKey = "RenkoInspectionDataProvider_Crosshair_BarText";

        #endregion

        #region Ctors

        public RenkoInspectionDataProvider(ILocalizationRegistry localizationRegistry, IModelTracker modelTracker) : 
            base(localizationRegistry, modelTracker)
        {
            // Added after the base date, time and value items, so the Renko rows appear below
            // them.
            MainGroup.Items.AddRange(new IDataItem[] { _itemNumber, _itemHi, _itemLow });
        }
        #endregion


        #region Protected overriden Methods

        protected override void FillData()
        {
            base.FillData();

            // Labels are re-read on every refresh, so a localization change shows up on the next
            // fill.
            _itemNumber.Name = GetString(NumberKey);
            _itemHi.Name = GetString(HighKey);
            _itemLow.Name = GetString(LowKey);

            // An invalid index blanks all three values but keeps their labels.
            if (!IsBarIndexValid)
            {
                _itemNumber.Value = EmptyString;
                _itemHi.Value = EmptyString;
                _itemLow.Value = EmptyString;
            }
            else
            {
                var bar = Model.Bars[BarIndex];
                _itemNumber.Value = (Model.Bars.Count - BarIndex).ToString();
                _itemHi.Value = GetPrice(bar.Max);
                _itemLow.Value = GetPrice(bar.Min);
            }
        }

        protected override string DataInspectionKey
        {
            get { return InspectionKey; }
        }

        protected override string DataInspectionCrosshairKey
        {
            get { return InspectionCrosshairKey; }
        }

        #endregion

        /// <summary>
        /// A null bar yields an empty string. Otherwise the arguments are passed as date, high,
        /// low, then the box number. The box number is found through IndexOf, using the same
        /// newest-is-1 count as FillData.
        /// </summary>
        public override string GetBarText(IDataBar bar)
        {
            if (bar == null)
            {
                return string.Empty;
            }

            return GetBarText
                (
                    Formatter.FormatDate(bar.Date),
                    GetPrice(bar.Max),
                    GetPrice(bar.Min),
                    (Model.Bars.Count - Model.Bars.IndexOf(bar))
                );
        }
    }
}
