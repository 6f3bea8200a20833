/*
 * Builds the data-inspection content for price bars. Each FillData first lets the base fill the
 * date, time and value rows, then rebuilds one group per indicator and trading-system adapter.
 * After that it writes the open, high, low and close of the bar under the cursor, or blanks them
 * for an invalid index, and prefixes their labels with the market name. GetGroups returns the base
 * main group followed by the indicator groups. Subclasses can override the four label keys and
 * RefreshMarketValues to change what the price rows show.
 */
namespace SolnoTix.Charts.Services.DataInspection
{
    using System.Collections.Generic;
    using System.Linq;
    using IxneDor.Algo.Interfaces;
    using IxneDor.Collections;
    using IxneDor.Helpers;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Interfaces;
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.ChartObjects.Implementations;
    using SolnoTix.Charts.Helpers;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Data;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Interfaces;

    public class PriceBarInspectionDataProvider : ValuableInspectionDataProviderBase
    {
        #region Fields

        /// <summary>
        /// Rebuilt from scratch on every FillData and appended after the main group by GetGroups.
        /// </summary>
        private readonly List<IDataItemGroup> _algoGroups = new List<IDataItemGroup>();

        internal const string CloseKey = "DataInspection_Close";
        internal const string HighKey = "DataInspection_High";
        internal const string LowKey = "DataInspection_Low";
        internal const string OpenKey = "DataInspection_Open";

        internal const string InspectionKey = "PriceBarInspectionDataProvider_BarText";
        internal const string InspectionCrosshairKey = "PriceBarInspectionDataProvider_Crosshair_BarText";

        #endregion

        #region Properties

        /// <summary>
        /// Created once in the constructor. Later refreshes change only their Name and Value, so
        /// the same item objects stay in MainGroup.
        /// </summary>
        protected DataItem ClosePriceItem { get; private set; }
        protected DataItem HighPriceItem { get; private set; }
        protected DataItem LowPriceItem { get; private set; }
        protected DataItem OpenPriceItem { get; private set; }

        /// <summary>
        /// Virtual so subclasses can relabel the price rows while reusing the refresh logic.
        /// </summary>
        protected virtual string ClosePriceKey
        {
            get { return CloseKey; }
        }

        protected virtual string HighPriceKey
        {
            get { return HighKey; }
        }

        protected virtual string LowPriceKey
        {
            get { return LowKey; }
        }

        protected virtual string OpenPriceKey
        {
            get { return OpenKey; }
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

        #region Ctors

        public PriceBarInspectionDataProvider(ILocalizationRegistry localizationRegistry, IModelTracker modelTracker)
            : base(localizationRegistry, modelTracker)
        {
            OpenPriceItem = new DataItem();
            HighPriceItem = new DataItem();
            LowPriceItem = new DataItem();
            ClosePriceItem = new DataItem();

            // Appended after the base date, time and value items, so the rows read date, time,
            // value, open, high, low, close.
            MainGroup.Items.AddRange(new IDataItem[] { OpenPriceItem, HighPriceItem, LowPriceItem, ClosePriceItem });
        }


        #endregion

        #region IInspectionDataProvider Members

        /// <summary>
        /// Returns empty when the bar is not an IPriceBar or no market is set. Timeless periods
        /// format the date without a time. The arguments go to the base GetBarText as date, open,
        /// high, low, close.
        /// </summary>
        public override string GetBarText(IDataBar bar)
        {
            var priceBar = bar as IPriceBar;
            if (priceBar == null || Market == null)
            {
                return string.Empty;
            }

            return GetBarText
                (
                    Model.Period.IsTimeLessPeriod()
                        ? Formatter.FormatDateWithoutTime(priceBar.Date)
                        : Formatter.FormatDate(priceBar.Date),
                    GetPrice(priceBar.Open),
                    GetPrice(priceBar.High),
                    GetPrice(priceBar.Low),
                    GetPrice(priceBar.Close)
                );
        }

        #endregion

        #region Overrides of ObjectsInspectionDataProviderBase

        /// <summary>
        /// The base call runs first so the shared rows are filled before the price rows.
        /// RefreshAlgorithms runs before the index check, so indicator groups are rebuilt on every
        /// refresh.
        /// </summary>
        protected override void FillData()
        {
            base.FillData();

            RefreshAlgorithms();

            if (!IsBarIndexValid)
            {
                OpenPriceItem.Value = EmptyString;
                HighPriceItem.Value = EmptyString;
                LowPriceItem.Value = EmptyString;
                ClosePriceItem.Value = EmptyString;
            }
            else
            {
                RefreshMarketValues((IPriceBar)Model.Bars[BarIndex]);
            }

            // Market must be non-null here because its name prefixes every price label.
            RefreshItemNames();
        }

        protected override void GetGroups(IList<IDataItemGroup> list)
        {
            base.GetGroups(list);
            list.AddRange(_algoGroups);
        }

        #endregion

        /// <summary>
        /// A market named ABC whose open key resolves to Open gives the label ABC.Open.
        /// </summary>
        private void RefreshItemNames()
        {
            var marketName = Market.Name;

            OpenPriceItem.Name = marketName + "." + GetString(OpenPriceKey);
            HighPriceItem.Name = marketName + "." + GetString(HighPriceKey);
            LowPriceItem.Name = marketName + "." + GetString(LowPriceKey);
            ClosePriceItem.Name = marketName + "." + GetString(ClosePriceKey);
        }

        #region Other methods

        protected virtual void RefreshMarketValues(IPriceBar bar)
        {
            OpenPriceItem.Value = GetPrice(bar.Open);
            HighPriceItem.Value = GetPrice(bar.High);
            LowPriceItem.Value = GetPrice(bar.Low);
            ClosePriceItem.Value = GetPrice(bar.Close);
        }

        private void RefreshAlgorithms()
        {
            _algoGroups.Clear();

            // Indicator adapters come first, cast to IAlgorithmAdapter, followed by the
            // trading-system adapters. ToArray materializes the combined list once, before the
            // emptiness check and the projection.
            var indicators = Model.IndicatorRunner.GetAllIndicators().Cast<IAlgorithmAdapter>().Concat(Model.TradingSystemRunner.GetAllIndicators()).ToArray();
            // Leaving early keeps _algoGroups empty, as it was just cleared.
            if (indicators.IsEmpty())
            {
                return;
            }

            _algoGroups.AddRange(indicators.Select(CreateIndicatorGroup));
        }

        /// <summary>
        /// Finds the chart object bound to this adapter, which may be null, and skips outputs
        /// marked HideInInspect. Each remaining output becomes a row whose Id is the output and
        /// whose Details is the shared parameter string. Its Color is null unless
        /// UseColorsForOutputVariables is on. The group's Id is the adapter itself.
        /// </summary>
        private DataItemGroup CreateIndicatorGroup(IAlgorithmAdapter indicatorAdapter)
        {
            IndicatorObject indicatorObject = Model.Objects.Find<IndicatorObject>(p => p.Adapter == indicatorAdapter);
            string paramString = BuildParamString(indicatorAdapter);

            return new DataItemGroup(
                indicatorAdapter.Outputs.Where(output => !output.HideInInspect).Select(output => new DataItem
                    {
                        Id = output,
                        Details = paramString,
                        Name = output.Name,
                        Color =  Properties.UseColorsForOutputVariables ? GetActiveColor(output, indicatorObject) : (System.Windows.Media.Color?)null,
                        Value = GetValueString(output)
                    }).ToArray<IDataItem>())
                       { Id = indicatorAdapter };
        }

        /// <summary>
        /// Joins parameters as name = value with comma separators, for example "Period = 14, Shift
        /// = 0". A null value is written as EmptyString.
        /// </summary>
        private string BuildParamString(IAlgorithmAdapter indicatorAdapter)
        {
            var paramString = new System.Text.StringBuilder();

            foreach (var param in indicatorAdapter.Parameters)
            {
                if (paramString.Length > 0)
                {
                    paramString.Append(", ");
                }

                var value = param.Value?.ToString() ?? EmptyString;

                paramString.Append(param.Name + " = " + value);
            }

            return paramString.ToString();
        }

        /// <summary>
        /// A color from the chart object wins when it has an output template whose Name matches the
        /// output's PropertyName. Otherwise the output's own color is used, including when no chart
        /// object was found. Alpha is kept in the conversion.
        /// </summary>
        private static System.Windows.Media.Color GetActiveColor(IOutput output, IndicatorObject indicatorObject)
        {
            if (indicatorObject == null)
            {
                return output.Color.ToMediaColor();
            }

            if (indicatorObject.OutputTemplates.Any(p => p.Name == output.PropertyName))
            {
                var color = indicatorObject.GetColor(output.PropertyName);
                return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
            }

            return output.Color.ToMediaColor();
        }

        /// <summary>
        /// Reads the output at the current BarIndex. NaN shows as EmptyString, and any other value
        /// is formatted with DataValueDecimalPrecision.
        /// </summary>
        private string GetValueString(IOutput output)
        {
            var value = output.Series[BarIndex];
            return !double.IsNaN(value)
                       ? Formatter.FormatPrice(value.ToDecimal(), Properties.DataValueDecimalPrecision, true)
                       : EmptyString;
        }

        #endregion
    }
}
