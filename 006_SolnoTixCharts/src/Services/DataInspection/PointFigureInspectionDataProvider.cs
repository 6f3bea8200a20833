/*
 * Supplies data-inspection content for point-and-figure bars. It builds a one-line bar text of
 * date, high and low, and a single group listing every box of the bar under the cursor, each
 * labelled X for a rising column or O otherwise.
 */
namespace SolnoTix.Charts.Services.DataInspection
{
    using System.Collections.Generic;
    using IxneDor.Algo.Interfaces;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services.Data;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Interfaces;

    public class PointFigureInspectionDataProvider : InspectionDataProviderBase
    {
        #region Fields

        /// <summary>
        /// Reused across refreshes. FillData clears and refills it, and GetGroups hands out this
        /// same instance.
        /// </summary>
        private readonly DataItemGroup _boxes = new DataItemGroup();

        internal const string InspectionCrosshairKey = "PointFigurenIspectionDataProvider_Crosshair_BarText";
        internal const string InspectionKey = "PointFigurenIspectionDataProvider_BarText";

        #endregion

        #region Ctors

        public PointFigureInspectionDataProvider(
            ILocalizationRegistry localizationRegistry,
            IModelTracker modelTracker)
            : base(localizationRegistry, modelTracker)
        {

        }

        #endregion

        #region IInspectionDataProvider Members

        /// <summary>
        /// A null bar yields an empty string. Otherwise the formatted date, the bar's Max and its
        /// Min are passed in that order to the base GetBarText.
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
                    GetPrice(bar.Min)
                );
        }

        #endregion

        #region Protected overriden methods

        protected override string DataInspectionCrosshairKey
        {
            get { return InspectionCrosshairKey; }
        }

        protected override string DataInspectionKey
        {
            get { return InspectionKey; }
        }

        /// <summary>
        /// Clearing comes before the index check, so an invalid index leaves an empty group rather
        /// than rows from a previous bar. The cast requires the bar at BarIndex to be a
        /// PointFigureDataBar; any other bar type throws InvalidCastException.
        /// </summary>
        protected override void FillData()
        {
            _boxes.Items.Clear();

            if (!IsBarIndexValid)
            {
                return;
            }

            var bar = (PointFigureDataBar)Model.Bars[BarIndex];

            var symbol = bar.IsUp ? "X" : "O";

            // One row per box in the bar's order, valued as the formatted box date, a space, then
            // the box price.
            foreach (var box in bar.Boxes)
            {
                _boxes.Items.Add(new DataItem
                {
                    Name = symbol,
                    Value = Formatter.FormatDate(box.Date) + " " + GetPrice(box.Value)
                });
            }
        }

        /// <summary>
        /// The box group is the only group this provider reports.
        /// </summary>
        protected override void GetGroups(IList<IDataItemGroup> list)
        {
            list.Add(_boxes);
        }

        #endregion
    }
}
