/*
 * Maps the selected chart type to the bar converter, inspection data provider and data exporter
 * the chart uses, and to whether algorithms apply. Changing ChartType runs UpdateState, which
 * picks the converter and provider factory and drops the cached provider, then asks for a redraw.
 * It also raises a change notice for BarType, which is derived from ChartType. The provider is
 * built lazily on first read of InspectionDataProvider, while the exporter is resolved through its
 * factory on every read of DataExporter.
 */
using System;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.DataInspection;
using SolnoTix.Charts.Services.Enums;
using IxneDor.Interfaces.Localization;
using IxneDor.Helpers;
using GALVENO.Services.Localization;

namespace SolnoTix.Charts.Services
{
    public class ChartTypeService : LocalizableObject, IChartTypeService
    {
        /// <summary>
        /// Cached name for the BarType change notice, raised by hand because BarType has no setter
        /// of its own.
        /// </summary>
        private static readonly string BarTypePropertyName = PropertyName.For<ChartTypeService>(p => p.BarType);
        /// <summary>
        /// Shared converter for price-bar style charts, Heikin-Ashi included; Renko and
        /// point-and-figure get theirs from factories.
        /// </summary>
        private readonly IBarConverter _defaultConverter = new DirectConverter();
        private ChartType _chartType;
        private readonly IDrawRequestor _drawRequestor;
        private readonly Func<RenkoBarConverter> _getRenkoBarConverter;
        private readonly Func<PointFigureBarConverter> _getPointFigureBarConverter;
        private readonly Func<HeikinAshiInspectionDataProvider> _getHeikinAshiInspectionDataProvider;
        private readonly Func<PointFigureInspectionDataProvider> _getPointFigurenIspectionDataProvider;
        private readonly Func<RenkoInspectionDataProvider> _getRenkoInspectionDataProvider;
        private readonly Func<PriceBarInspectionDataProvider> _getPriceBarInspectionDataProvider;
        private readonly Func<IPriceDataExporter> _getIPriceDataExporter;
        private readonly Func<IRenkoDataExporter> _getIRenkoDataExporter;
        private readonly Func<IPointFiguresExporter> _getIPointFiguresExporter;
        /// <summary>
        /// Factory chosen by UpdateState; _inspectionDataProvider caches what it produced until the
        /// next chart type change.
        /// </summary>
        private Func<IInspectionDataProvider> _inspectionDataProviderFactory;
        private IInspectionDataProvider _inspectionDataProvider;

        /// <summary>
        /// False for Renko and point-and-figure, true for every other chart type.
        /// </summary>
        public bool HasAlgorithms { get; private set; }

        public BarType BarType
        {
            // Heikin-Ashi and any other type not named here map to PriceBar, so they share the
            // price exporter.
            get { return ChartType == ChartType.PointFigures ? BarType.PointFigures : ChartType == ChartType.Renko ? BarType.Renko : BarType.PriceBar; }
        }

        public IBarConverter BarConverter { get; private set; }
        public ChartType ChartType
        {
            get { return _chartType; }
            set
            {
                // BarType is raised only when Set reports a change, since its value follows
                // ChartType.
                if (Set(ref _chartType, value, OnChartTypeChanged))
                {
                    OnPropertyChanged(BarTypePropertyName);
                }
            }
        }

        public IDataExporter DataExporter
        {
            get
            {
                // Each read calls the factory for the current BarType; an unlisted value throws
                // NotSupportedException.
                switch (BarType)
                {
                    case BarType.PriceBar: return _getIPriceDataExporter();
                    case BarType.PointFigures: return _getIPointFiguresExporter();
                    case BarType.Renko: return _getIRenkoDataExporter();
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public IInspectionDataProvider InspectionDataProvider
        {
            // Built on first read after a chart type change, because UpdateState clears the cached
            // provider.
            get { return _inspectionDataProvider ?? (_inspectionDataProvider = _inspectionDataProviderFactory()); }
        }

        public ChartTypeService(IDrawRequestor drawRequestor, ILocalizationRegistry localizationRegistry,
            Func<RenkoBarConverter> getRenkoBarConverter, Func<PointFigureBarConverter> getPointFigureBarConverter,
            Func<HeikinAshiInspectionDataProvider> getHeikinAshiInspectionDataProvider,
            Func<PointFigureInspectionDataProvider> getPointFigurenIspectionDataProvider,
            Func<RenkoInspectionDataProvider> getRenkoInspectionDataProvider,
            Func<PriceBarInspectionDataProvider> getPriceBarInspectionDataProvider,
            Func<IPriceDataExporter> getIPriceDataExporter, Func<IRenkoDataExporter> getIRenkoDataExporter,
            Func<IPointFiguresExporter> getIPointFiguresExporter) : base(localizationRegistry)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            if (getHeikinAshiInspectionDataProvider == null)
            {
                throw new ArgumentNullException("getHeikinAshiInspectionDataProvider");
            }
            if (getPointFigurenIspectionDataProvider == null)
            {
                throw new ArgumentNullException("getPointFigurenIspectionDataProvider");
            }
            if (getRenkoInspectionDataProvider == null)
            {
                throw new ArgumentNullException("getRenkoInspectionDataProvider");
            }
            if (getPriceBarInspectionDataProvider == null)
            {
                throw new ArgumentNullException("getPriceBarInspectionDataProvider");
            }
            if (getIPriceDataExporter == null)
            {
                throw new ArgumentNullException("getIPriceDataExporter");
            }
            if (getIRenkoDataExporter == null)
            {
                throw new ArgumentNullException("getIRenkoDataExporter");
            }
            if (getIPointFiguresExporter == null)
            {
                throw new ArgumentNullException("getIPointFiguresExporter");
            }
            _drawRequestor = drawRequestor;
            _getRenkoBarConverter = getRenkoBarConverter;
            _getPointFigureBarConverter = getPointFigureBarConverter;
            _getHeikinAshiInspectionDataProvider = getHeikinAshiInspectionDataProvider;
            _getPointFigurenIspectionDataProvider = getPointFigurenIspectionDataProvider;
            _getRenkoInspectionDataProvider = getRenkoInspectionDataProvider;
            _getPriceBarInspectionDataProvider = getPriceBarInspectionDataProvider;
            _getIPriceDataExporter = getIPriceDataExporter;
            _getIRenkoDataExporter = getIRenkoDataExporter;
            _getIPointFiguresExporter = getIPointFiguresExporter;
            // Gives the initial value of _chartType its converter and provider factory before any
            // property is read.
            UpdateState();
        }

        private void OnChartTypeChanged()
        {
            // State is updated before the redraw so the redraw already sees the new converter.
            UpdateState();
            _drawRequestor.Redraw();
        }

        private void UpdateState()
        {
            // Reset first so only the Renko and point-and-figure branches need to clear it.
            HasAlgorithms = true;
            // Clearing the cache makes the next read of InspectionDataProvider use the newly
            // chosen factory.
            _inspectionDataProvider = null;
            switch (_chartType)
            {
                case ChartType.HeikinAshiCandlesticks:
                    BarConverter = _defaultConverter;
                    _inspectionDataProviderFactory = _getHeikinAshiInspectionDataProvider;
                    break;
                case ChartType.PointFigures:
                    // A converter is requested from the factory on each switch to this chart type.
                    BarConverter = _getPointFigureBarConverter();
                    _inspectionDataProviderFactory = _getPointFigurenIspectionDataProvider;
                    HasAlgorithms = false;
                    break;
                case ChartType.Renko:
                    BarConverter = _getRenkoBarConverter();
                    _inspectionDataProviderFactory = _getRenkoInspectionDataProvider;
                    HasAlgorithms = false;
                    break;
                default:
                    BarConverter = _defaultConverter;
                    _inspectionDataProviderFactory = _getPriceBarInspectionDataProvider;
                    break;
            }
        }
    }
}
