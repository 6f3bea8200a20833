/*
 * Common base for chart data inspection providers. GetGroups returns no groups when no market is
 * loaded; otherwise it stores the properties, runs FillData and lets the subclass fill a fresh
 * list. The model is taken from the tracker once at construction, while Market and Formatter are
 * read through it on every call. GetBarText picks between a normal and a crosshair text template.
 */
using JetBrains.Annotations;
using IxneDor.Algo.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services.DataInspection
{
    public abstract class InspectionDataProviderBase : LocalizableObject, IInspectionDataProvider
    {
        internal const string EmptyDataKey = "DataInspection_NA";
        private int _barIndex;

        protected InspectionDataProviderBase(ILocalizationRegistry localizationRegistry, IModelTracker modelTracker)
            : base(localizationRegistry)
        {
            Model = modelTracker.Model;
        }

        protected IDataInspectionProperties Properties { get; private set; }

        protected IInstrumentChartViewModel Model { get; private set; }

        protected IMarket Market { get { return Model.Market; } }

        protected IDataFormatter Formatter { get { return Model.DataFormatter; } }

        /// <summary>
        /// False for an empty bar list. BarIndex reads Properties, which is only assigned in
        /// GetGroups.
        /// </summary>
        protected bool IsBarIndexValid { get { return BarIndex >= 0 && BarIndex < Model.Bars.Count; } }

        protected string EmptyString;

        public IEnumerable<IDataItemGroup> GetGroups(IDataInspectionProperties properties)
        {
            if (Market == null)
            {
                return Enumerable.Empty<IDataItemGroup>();
            }

            Properties = properties;

            FillData();

            var result = new List<IDataItemGroup>();

            GetGroups(result);

            return result;
        }

        /// <summary>
        /// When cursor tracking is off the getter reports 0 whatever was stored, so the stored
        /// index only counts while tracking is on.
        /// </summary>
        public int BarIndex
        {
            get
            {
                return !Properties.TrackCursorMovements
                    ? 0
                    : _barIndex;
            }
            set { _barIndex = value; }
        }

        public decimal Value { get; set; }


        public abstract string GetBarText(IDataBar bar);

        protected abstract string DataInspectionKey { get; }

        protected abstract string DataInspectionCrosshairKey { get; }

        /// <summary>
        /// EmptyString is set only here, so overrides that skip the base call leave it unset.
        /// </summary>
        protected virtual void FillData()
        {
            EmptyString = GetString(EmptyDataKey, false);
        }

        protected string GetPrice(decimal value)
        {
            return Formatter.FormatPrice(value, Market);
        }

        /// <summary>
        /// Crosshair mode uses the crosshair key and drops the first argument: (date, o, h, l, c)
        /// becomes (o, h, l, c).
        /// </summary>
        protected string GetBarText(params object[] parameters)
        {
            if (Model.EventHandler != EventHandlerType.Crosshair)
            {
                return GetString(DataInspectionKey, parameters);
            }

            return GetString(DataInspectionCrosshairKey, parameters.Skip(1).ToArray());
        }

        protected abstract void GetGroups([NotNull] IList<IDataItemGroup> list);
    }
}
