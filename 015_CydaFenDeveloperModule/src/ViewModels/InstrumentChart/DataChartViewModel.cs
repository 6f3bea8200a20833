/*
 * Shows a stored data series, chosen by the SeriesId in its state, as a chart, and hosts
 * indicators and trading systems drawn over its bars. When new state arrives, OnStateChanged first
 * compiles algorithm states whose types come from assemblies other than the main algorithm
 * assembly. Each such assembly name yields a GUID, which selects a code package for the compiler.
 * It then loads the series through BeginDataRequest, which fills the shared Bars array newest
 * first and recalculates the runners. Add and Refresh feed adapters into the child models and
 * runners, recalculate over the same Bars and then redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.InstrumentChart
{
    public sealed class DataChartViewModel : InstrumentChartViewModelBase, IInstanceCountAware, IDataChartViewModel
    {
        /// <summary>
        /// Simple name of the assembly that holds Algorithm; algorithm states whose type lives in
        /// this assembly are never sent for compilation.
        /// </summary>
        private static readonly string MainAlgoAssembly = typeof(SolnoTix.Algo.Data.Algorithm).Assembly.GetName().Name;

        private readonly ICodePackageRepository _codePackageRepository;

        private readonly ITradeDataProvider _dataProvider;

        /// <summary>
        /// Compiles the code packages that CompileAlgorithm finds for custom algorithm states.
        /// </summary>
        private readonly ICompilerService _remoteService;

        /// <summary>
        /// Assigned in Initialize rather than the constructor; OnStateChanged dereferences it, so
        /// Initialize has to run before any state change.
        /// </summary>
        private IDisplaySettingsService _displaySettingsService;

        /// <summary>
        /// Null whenever State is not a DataChartState; BeginDataRequest returns early on null,
        /// while GetCurrentState, OnStateChanged and IsAlreadyDisplayed read it directly.
        /// </summary>
        private DataChartState ChartState => State as DataChartState;

        /// <summary>
        /// Filled Japanese candlesticks and lines are excluded from the chart types this panel offers.
        /// </summary>
        protected override IEnumerable<ChartType> SupportedChartTypes
            => EnumHelper.GetValues<ChartType>().Except(
                new[]
                {
                    ChartType.JapaneseCandlesticksFilled, ChartType.Lines
                });

        /// <summary>
        /// Most dependencies go straight to the base; only the data provider, code repository and
        /// compiler are kept here, and the indicator and trading system child models are built with
        /// this panel as their owner.
        /// </summary>
        public DataChartViewModel(
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITraderInteractionService interactionService,
            IListItemFactory listItemFactory,
            ITradeDataProvider dataProvider,
            ILogger logger,
            ICodePackageRepository codePackageRepository,
            ICompilerService remoteService,
            ICommonPropertyRegistry commonProperty,
            ITradingSystemRunner tradingSystemRunner,
            IIndicatorRunner indicatorRunner,
            IStudioDockingService dockingService,
            IChartTemplateService chartTemplateService,
            PrintingViewModel printingViewModel,
            ITradingInfoUtilityService tradingInfoUtilityService,
            ITradingUtilityService tradingUtilityService,
            ISession session)
			: base(
                dataFormatter,
                eventAggregator,
                localizationRegistry,
                interactionService,
                listItemFactory,
                logger,
                commonProperty,
                tradingSystemRunner,
                indicatorRunner,
                dockingService,
                chartTemplateService,
                printingViewModel,
                tradingInfoUtilityService,
                tradingUtilityService,
                session)
        {
            _dataProvider = dataProvider;
            _codePackageRepository = codePackageRepository;
            _remoteService = remoteService;
            IndicatorsModel = new IndicatorsViewModel(InteractionService, localizationRegistry, this, eventAggregator);
            TradingSystemsModel = new StudioTradingSystemsViewModel(interactionService, this, localizationRegistry, eventAggregator);
            DeleteCommand = null;
        }

        /// <summary>
        /// Tests for a trading system first, so an adapter implementing both interfaces is added
        /// only as a trading system; an adapter of neither kind is ignored.
        /// </summary>
        public void Add(IAlgorithmAdapter adapter)
        {
            var systemAdapter = adapter as ITradingSystemAdapter;
            if (systemAdapter != null)
            {
                AddTradingSystem(systemAdapter);
                return;
            }
            var indicatorAdapter = adapter as IIndicatorAdapter;
            if (indicatorAdapter != null)
            {
                AddIndicator(indicatorAdapter);
            }
        }

        /// <summary>
        /// Every indicator is recalculated over the current Bars, not just the new one, before the
        /// redraw is requested.
        /// </summary>
        public void AddIndicator(IIndicatorAdapter adapter)
        {
            IndicatorsModel.AddIndicator(adapter);
            IndicatorRunner.RecalculateAll(Bars);
            RequestRedraw();
        }

        public void AddTradingSystem(ITradingSystemAdapter adapter)
        {
            TradingSystemsModel.AddSystem(adapter);
            TradingSystemRunner.RecalculateAll(Bars);
            DrawRequestor.Redraw();
        }

        /// <summary>
        /// Collects per-kind flags so that each runner recalculates at most once per batch and the
        /// chart redraws once. For [system A refreshed, indicator B with nothing refreshed], only
        /// TradingSystemRunner.RecalculateAll runs, followed by one redraw. An empty array does
        /// nothing.
        /// </summary>
        public void Refresh(IAlgorithmAdapter[] updated)
        {
            var updateIndicators = false;
            var updateSystems = false;

            foreach (var adapter in updated)
            {
                var systemAdapter = adapter as ITradingSystemAdapter;
                if (systemAdapter != null)
                {
                    if (RefreshTradingSystem(systemAdapter))
                    {
                        updateSystems = true;
                    }
                }
                else
                {
                    var indicatorAdapter = adapter as IIndicatorAdapter;
                    if (indicatorAdapter != null && RefreshIndicator(indicatorAdapter))
                    {
                        updateIndicators = true;
                    }
                }
            }

            if (updateSystems)
            {
                TradingSystemRunner.RecalculateAll(Bars);
            }
            if (updateIndicators)
            {
                IndicatorRunner.RecalculateAll(Bars);
            }
            if (updateIndicators || updateSystems)
            {
                DrawRequestor.Redraw();
            }
        }

        /// <summary>
        /// The base is initialised first, and then the display settings service is taken from the
        /// same bootstrapper.
        /// </summary>
        public override void Initialize(IChartBootstrapper bootstrapper, IServiceLocator serviceLocator)
        {
            base.Initialize(bootstrapper, serviceLocator);
            _displaySettingsService = bootstrapper.DisplaySettingsService;
        }

        /// <summary>
        /// Export yields null; any other action wraps the base state in a DataChartState that
        /// carries the current SeriesId.
        /// </summary>
        public override ChartState GetCurrentState(GetStateAction action)
        {
            if (action == GetStateAction.Export)
            {
                // won't be exported
                return null;
            }
            var state = base.GetCurrentState(action);
            return new DataChartState(state) { SeriesId = ChartState.SeriesId };
        }

        /// <summary>
        /// Drawing is switched off first, and custom algorithms are compiled before
        /// base.OnStateChanged applies the new state. Bars are then loaded, and only after that is
        /// the horizontal centre offset set.
        /// </summary>
        protected override void OnStateChanged()
        {
            DrawRequestor.IsDrawingEnabled = false;
            CompileCustomAlgorithms(ChartState.Indicators.Concat(ChartState.TradingSystems.Cast<AlgorithmState>()));
            base.OnStateChanged();
            Template.AppearanceTemplates.Miscellaneous.RightMargin = 100;
            BeginDataRequest();

            _displaySettingsService.SetCenterOffsetX(-900);
        }

        /// <summary>
        /// Returns silently when there is no data chart state or the provider knows no series with
        /// that id.
        /// </summary>
        protected override void BeginDataRequest()
        {
            if (ChartState == null)
            {
                return;
            }
            var series = _dataProvider.GetDataSeries(ChartState.SeriesId);
            if (series == null)
            {
                return;
            }
            series.LoadData(_dataProvider);
            // Picks the interval whose Period equals the series type, or null if none matches.
            SelectedInterval = Intervals.FirstOrDefault(e => e.Period == series.Type);
            Market = _dataProvider.GetInstrument(series.InstrumentId);
            Bars = GetBars(series).Cast<IDataBar>().ToArray();

            // Runners recalculate with false only when the chart type service reports algorithms.
            if (ChartTypeService.HasAlgorithms)
            {
                IndicatorRunner.Recalculate(Bars, false);
                TradingSystemRunner.Recalculate(Bars, false);
            }
        }

        /// <summary>
        /// The redraw follows the base handling, so it reflects the change just applied.
        /// </summary>
        protected override void OnIndicatorChanged(IIndicatorAdapter adapter, EntityAction action)
        {
            base.OnIndicatorChanged(adapter, action);
            DrawRequestor.Redraw();
        }

        protected override void OnTradingSystemChanged(ITradingSystemAdapter adapter, EntityAction action)
        {
            base.OnTradingSystemChanged(adapter, action);
            DrawRequestor.Redraw();
        }

        /// <summary>
        /// Panels are considered duplicates only for chart views with the same SeriesId; a panel
        /// whose state is not a DataChartState compares its SeriesId against null.
        /// </summary>
        bool IInstanceCountAware.IsAlreadyDisplayed(PanelInfo info)
        {
            if (info.ViewType != CommonViews.Chart)
            {
                return false;
            }
            var state = info.State as DataChartState;
            return ChartState.SeriesId == state?.SeriesId;
        }

        /// <summary>
        /// A failure on one state is logged as a warning, and the remaining states are still
        /// compiled.
        /// </summary>
        private void CompileCustomAlgorithms(IEnumerable<AlgorithmState> states)
        {
            foreach (var state in states)
            {
                var name = IxneDor.Helpers.TypeHelper.GetAssemblyName(state.TypeName);
                if (name == MainAlgoAssembly)
                {
                    continue;
                }
                try
                {
                    CompileAlgorithm(name, state);
                }
                catch (Exception e)
                {
                    Logger.Warning("Fail compile algorithm '{0}' \n Error: {1} ", state.TypeName, e);
                }
            }
        }

        /// <summary>
        /// The id is either the whole assembly name or the part before its first underscore. For
        /// assembly "X_2" the id is "X", and every occurrence of "X_2" in state.TypeName becomes
        /// "X". The rename happens before Guid.Parse, so it stays even when parsing throws, and the
        /// caller logs that exception. A GUID with no code package compiles nothing.
        /// </summary>
        private void CompileAlgorithm(string assemblyName, AlgorithmState state)
        {
            string id;
            if (assemblyName.IndexOf('_') == -1)
            {
                id = assemblyName;
            }
            else
            {
                id = assemblyName.Split('_')[0];
                state.TypeName = state.TypeName.Replace(assemblyName, id);
            }
            var guid = Guid.Parse(id);

            var codePackage = _codePackageRepository.GetById(guid);
            if (codePackage != null)
            {
                _remoteService.Compile(codePackage);
            }
        }
        
        /// <summary>
        /// Hides the base member of the same name. Converts each level line's colour and style into
        /// chart template form, keeping its value, index and thickness.
        /// </summary>
        private new static ValuedLineTemplate[] GetLevelLineTemplates(IEnumerable<ILevelLine> lines)
        {
            return lines.Select(
                line => new ValuedLineTemplate
                {
                    Color = line.Color.ToColor(),
                    Value = line.Value,
                    Index = line.Index,
                    Style = line.Style.ToDashStyle(),
                    Width = line.Thickness
                }).ToArray();
        }

        /// <summary>
        /// Same conversion for outputs, keyed by each output's property name.
        /// </summary>
        private new static NamedLineTemplate[] GetOutputTemplates(IEnumerable<IOutput> outputs)
        {
            return outputs.Select(
                output => new NamedLineTemplate
                {
                    Color = output.Color.ToColor(),
                    Name = output.PropertyName,
                    Style = output.Style.ToDashStyle(),
                    Width = output.Thickness
                }).ToArray();
        }

        /// <summary>
        /// Interval series bars are used as they are. Ticks become PriceBars using the
        /// SelectedPriceType at call time. Both are ordered by Date descending, and any other
        /// series, or missing tick data, gives an empty array.
        /// </summary>
        private IPriceBar[] GetBars(DataSeries series)
        {
            var intervalDataSeries = series as IntervalDataSeries;
            if (intervalDataSeries != null)
            {
                return intervalDataSeries.IntervalData.Cast<IPriceBar>().OrderByDescending(e => e.Date).ToArray();
            }
            var ticks = (series as TickDataSeries)?.TickData;
            return
                ticks?.Select<Tick, IPriceBar>(e => new PriceBar(e, SelectedPriceType)).OrderByDescending(e => e.Date).ToArray() ??
                new IPriceBar[0];
        }

        /// <summary>
        /// The runner returns the adapters updated in place. For each one, the matching
        /// IndicatorObject gets fresh level-line and output templates, and both it and its balloon
        /// get the new adapter. Both chart objects are dereferenced without a null check.
        /// </summary>
        private bool RefreshIndicator(IIndicatorAdapter adapter)
        {
            var updated = IndicatorRunner.Refresh(adapter);
            if (updated.IsEmpty())
            {
                // no refreshed (in-place updates) adapters
                return false;
            }
            foreach (var update in updated)
            {
                var indicatorObject = Objects.Find<IndicatorObject>(e => e.AlgorithmId == update.Id);
                indicatorObject.LevelLineTemplates = GetLevelLineTemplates(update.LevelLines);
                indicatorObject.OutputTemplates = GetOutputTemplates(update.Outputs);
                indicatorObject.Adapter = update;

                Objects.Find<IndicatorBalloonObject>(e => e.AlgorithmId == update.Id).Adapter = update;
            }
            return true;
        }

        /// <summary>
        /// Mirrors RefreshIndicator for TradingSystemObject and TradingSystemBalloonObject, setting
        /// the adapter before the templates.
        /// </summary>
        private bool RefreshTradingSystem(ITradingSystemAdapter adapter)
        {
            var updated = TradingSystemRunner.Refresh(adapter);
            if (updated.IsEmpty())
            {
                // no refreshed (in-place updates) adapters
                return false;
            }
            foreach (var update in updated)
            {
                var tradingSystemObject = Objects.Find<TradingSystemObject>(e => e.AlgorithmId == update.Id);
                tradingSystemObject.Adapter = update;
                tradingSystemObject.LevelLineTemplates = GetLevelLineTemplates(update.LevelLines);
                tradingSystemObject.OutputTemplates = GetOutputTemplates(update.Outputs);

                Objects.Find<TradingSystemBalloonObject>(e => e.AlgorithmId == update.Id).Adapter = update;
            }
            return true;
        }
    }
}
