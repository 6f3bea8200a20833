/*
 * Specializes the price bar inspection provider to show Heikin-Ashi values. It swaps in the HA
 * label keys and bar text keys, and reads the HaOpen, HaHigh, HaLow and HaClose fields of a price
 * bar instead of the plain prices. Price formatting and the choice between the normal and
 * crosshair text templates come from InspectionDataProviderBase.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services.DataInspection
{
    public class HeikinAshiInspectionDataProvider : PriceBarInspectionDataProvider
    {
        internal const string HaInspectionKey = "HeikinAshiInspectionDataProvider_BarText";
        internal const string HaInspectionCrosshairKey = "HeikinAshiInspectionDataProvider_Crosshair_BarText";

        public HeikinAshiInspectionDataProvider(ILocalizationRegistry localizationRegistry,
            IModelTracker modelTracker) : base(localizationRegistry, modelTracker)
        {
        }

        protected override string ClosePriceKey
        {
            get { return "DataInspection_HaClose"; }
        }

        protected override string HighPriceKey
        {
            get { return "DataInspection_HaHigh"; }
        }

        protected override string LowPriceKey
        {
            get { return "DataInspection_HaLow"; }
        }

        protected override string OpenPriceKey
        {
            get { return "DataInspection_HaOpen"; }
        }

        protected override string DataInspectionKey
        {
            get { return HaInspectionKey; }
        }

        protected override string DataInspectionCrosshairKey
        {
            get { return HaInspectionCrosshairKey; }
        }


        /// <summary>
        /// Returns an empty string for bars that are not price bars, or when no market is loaded,
        /// since price formatting needs the market. Otherwise it passes the date followed by the
        /// four HA prices, and in crosshair mode the base drops the date.
        /// </summary>
        public override string GetBarText(IDataBar bar)
        {
            var priceBar = bar as IPriceBar;
            if (priceBar == null || Market == null)
            {
                return string.Empty;
            }

            return GetBarText(
                Formatter.FormatDate(priceBar.Date),
                GetPrice(priceBar.HaOpen),
                GetPrice(priceBar.HaHigh),
                GetPrice(priceBar.HaLow),
                GetPrice(priceBar.HaClose)
                );
        }

        /// <summary>
        /// Fills the inherited open, high, low and close items from the HA fields, so the values
        /// match the HA labels chosen by the keys above.
        /// </summary>
        protected override void RefreshMarketValues(IPriceBar bar)
        {
            OpenPriceItem.Value = GetPrice(bar.HaOpen);
            HighPriceItem.Value = GetPrice(bar.HaHigh);
            LowPriceItem.Value = GetPrice(bar.HaLow);
            ClosePriceItem.Value = GetPrice(bar.HaClose);
        }
    }
}
