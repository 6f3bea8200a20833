/*
 * Binds one chart view model to the chart's services. Initialize pushes the model's frames, bars,
 * objects, formatter, position, Y-axis mode, period, layer visibility, high/low period, template
 * and tick into the matching services. It then forwards later changes through handlers on the
 * model, its layers and the bar collection. In the other direction, SurfaceMovedEvent writes the
 * central bar index back into the model's BarIndex. The class also builds bar shapes through a
 * cached bar builder, picks the bar under the crosshair, and publishes bar history requests on the
 * global aggregator; Dispose detaches the handlers and drops every reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Bars;
using SolnoTix.Charts.Services.Data;
using SolnoTix.Charts.Services.Events;
using SolnoTix.Charts.Services.Interfaces;
using LightInject;
using Prism.Events;
#pragma warning disable 1591

namespace SolnoTix.Charts.Services
{
    internal sealed class ModelTracker : IModelTracker, IDisposable
    {
        private IInstrumentChartViewModel _model;
        private ITemplateService _templateService;
        private IDomainPeriodService _domainPeriodService;
        private IPeriodService _periodService;
        private IBarService _barService;
        private IDataFormatterService _dataFormatterService;
        private IDisplaySettingsService _displaySettingsService;
        private ILayerVisibilityService _layerVisibilityService;
        private IEventAggregator _eventAggregator;
        private ITickService _tickService;
        private IFrameService _frameService;
        private IChartObjectService _chartObjectService;
        private IDockingService _dockingService;
        private IEventAggregator _globalEventAggregator;
        private ICrossHairService _crossHairService;
        /// <summary>
        /// Starts as a plain empty sequence, so the first Bars assignment has no handler to detach.
        /// </summary>
        private IEnumerable<IDataBar> _bars = Enumerable.Empty<IDataBar>();
        private IBarBuilder _barBuilder;

        public IInstrumentChartViewModel Model
        {
            get { return this._model; }
        }

        /// <summary>
        /// Set-only: the handler moves from the old collection to the new one, and sequences that
        /// do not raise change notifications are pushed once and not tracked.
        /// </summary>
        private IEnumerable<IDataBar> Bars
        {
            set
            {
                // The old collection is detached first, so its later changes no longer reach this
                // tracker.
                var notifyCollection = this._bars as INotifyCollectionChanged;
                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged -= this.BarCollectionChanged;
                }
                // The bar service gets the new sequence between the two steps, before the handler
                // is attached.
                this._bars = value;
                this._barService.SetBars(this._bars);
                notifyCollection = this._bars as INotifyCollectionChanged;
                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged += this.BarCollectionChanged;
                }
            }
        }

        private IBarBuilder BarBuilder
        {
            // Resolved lazily from the default frame's container and cached;
            // OnFrameCollectionChanged clears the cache so the next access resolves again.
            get { return this._barBuilder ?? (this._barBuilder = this._frameService.GetDefault().Container.GetInstance<IBarBuilder>()); }
        }

        /// <summary>
        /// Two aggregators are injected: subscriptions and the Y offset event use the first, and
        /// bar history requests go out on the second.
        /// </summary>
        public ModelTracker(ITemplateService templateService, IDomainPeriodService domainPeriodService, IPeriodService periodService, IBarService barService, IDataFormatterService dataFormatterService, IDisplaySettingsService displaySettingsService, ILayerVisibilityService layerVisibilityService, IEventAggregator eventAggregator, ITickService tickService, IFrameService frameService, IChartObjectService chartObjectService, IDockingService dockingService, IEventAggregator globalEventAggregator, ICrossHairService crossHairService)
        {
            this._templateService = templateService;
            this._domainPeriodService = domainPeriodService;
            this._periodService = periodService;
            this._barService = barService;
            this._dataFormatterService = dataFormatterService;
            this._displaySettingsService = displaySettingsService;
            this._layerVisibilityService = layerVisibilityService;
            this._eventAggregator = eventAggregator;
            this._tickService = tickService;
            this._frameService = frameService;
            this._chartObjectService = chartObjectService;
            this._dockingService = dockingService;
            this._globalEventAggregator = globalEventAggregator;
            this._crossHairService = crossHairService;

            // These subscriptions exist before Initialize, and OnSurfaceMoved writes to _model
            // without a null check, so Initialize has to run before a non-negative
            // SurfaceMovedEvent arrives.
            this._eventAggregator.GetEvent<SurfaceMovedEvent>().Subscribe(this.OnSurfaceMoved);
            this._eventAggregator.GetEvent<FrameCollectionChangedEvent>().Subscribe(this.OnFrameCollectionChanged);
        }

        public void Initialize(IInstrumentChartViewModel model)
        {
            // _model is set first because SetPosition below raises SurfaceMovedEvent, whose
            // handler writes BarIndex back into the model.
            this._model = model;

            this._frameService.Init(this._model.Frames);
            // The bars are pushed before SetPosition, so that the display settings service clamps
            // the position against the model's bar count.
            this.Bars = this._model.Bars;
            this._chartObjectService.SetObjects(this._model.Objects);
            this._dataFormatterService.SetFormatter(this._model.DataFormatter);

            this._displaySettingsService.SetPosition(this._model.BarIndex);
            this._displaySettingsService.SetAutoSizeYAxis(this._model.IsAutoSizeYAxis, this._model.FrozenMinMaxValue);

            this._periodService.SetPeriod(this._model.Period);

            this.UpdateVisibleLayers();
            // Only layers present now get the handler; layers added later are not watched.
            this._model.Layers.ForEach(e => e.PropertyChanged += this.LayerPropertyChanged);
            this._layerVisibilityService.UpdateIsGridLinesVisible(this._model.IsGridLinesVisible);
            // The crosshair layer is visible only when the model's event handler type is
            // Crosshair.
            this._layerVisibilityService.UpdateIsCrossHairVisible(this._model.EventHandler == SolnoTix.Charts.Enums.EventHandlerType.Crosshair);
            this._layerVisibilityService.UpdateIsHorizontalLinePriceLevelVisible(this._model.IsHorizontalLinePriceLevelVisible);

            this._domainPeriodService.SetDomainPeriod(this._model.HighLowPeriod);

            this._templateService.SetTemplate(this._model.Template);
            this._tickService.SetLatestTick(this._model.Tick);

            // Subscribing after the initial push means the BarIndex write caused by SetPosition is
            // not echoed back into another SetPosition.
            this._model.PropertyChanged += this.OnModelPropertyChanged;

            // Published once at the end so subscribers recompute the vertical layout with every
            // service already filled.
            this._eventAggregator.GetEvent<YCentralOffsetChangedEvent>().Publish(null);
        }

        private void LayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any visibility change rebuilds the whole visible set instead of applying the single
            // change.
            if (e.PropertyName == IsVisiblePropertyName)
            {
                this.UpdateVisibleLayers();
            }
        }

        /// <summary>
        /// requiredCount only serves as the threshold and is not part of the published request.
        /// </summary>
        public void RequestBarHistory(int requiredCount)
        {
            // Skips the request when enough bars are already loaded or when a matching chart model
            // has indicators attached.
            if (requiredCount <= this._barService.GetCount() || this.SameChartModelsHaveAttachedTradingSystems())
            {
                return;
            }

            // Carries the model's market, period and price type, plus the last bar date known to
            // the bar service.
            var content = new BarHistoryData(this.Model.MarketId, this.Model.Period, this.Model.SelectedPriceType, this._barService.GetLastDate());

            this._globalEventAggregator.GetEvent<BarHistoryEvent>().Publish(content);
        }

        private void UpdateVisibleLayers()
        {
            // Takes a snapshot array so the service receives a fixed list.
            var visibleLayers = this._model.Layers.Where(e => e.IsVisible).Select(e => e.Layer).ToArray();
            this._layerVisibilityService.UpdateVisibleLayers(visibleLayers);
        }

        public BarShape[] GetBarShapes()
        {
            // Materialized so that UpdateSelectedBar and the caller iterate the same shapes
            // without running the builder twice.
            var barShapes = this.BarBuilder.CreateShapes(this.Model.ChartTypeService.ChartType, this._barService).ToArray();
            this.UpdateSelectedBar(barShapes);

            return barShapes;
        }

        public void Dispose()
        {
            // Only the handlers are removed; the model's layer list is read-only and keeps its entries.
            this._model.Layers.ForEach(e => e.PropertyChanged -= this.LayerPropertyChanged);
            this._model.PropertyChanged -= this.OnModelPropertyChanged;
            this._barService = null;
            var notifyCollection = this._bars as INotifyCollectionChanged;
            if (notifyCollection != null)
            {
                notifyCollection.CollectionChanged -= this.BarCollectionChanged;
            }
            this._bars = null;
            this._barBuilder = null;
            this._chartObjectService = null;
            this._dataFormatterService = null;
            this._displaySettingsService = null;
            this._domainPeriodService = null;
            // Unsubscribing must come before the aggregator reference is cleared two lines below.
            this._eventAggregator.GetEvent<SurfaceMovedEvent>().Unsubscribe(this.OnSurfaceMoved);
            this._eventAggregator.GetEvent<FrameCollectionChangedEvent>().Unsubscribe(this.OnFrameCollectionChanged);
            this._eventAggregator = null;
            this._frameService = null;
            this._layerVisibilityService = null;
            this._model = null;
            this._periodService = null;
            this._templateService = null;
            this._tickService = null;
            this._dockingService = null;
            this._globalEventAggregator = null;
            this._crossHairService = null;
        }

        private void OnFrameCollectionChanged(IFrame[] frames)
        {
            // Drops the cached builder so the next BarBuilder access resolves it from the default
            // frame's container at that time.
            this._barBuilder = null;
        }

        private void OnSurfaceMoved(int candleIndex)
        {
            // Negative indices are ignored: an X offset of +12 with an item width of 6 gives -2,
            // and BarIndex keeps its value.
            if (candleIndex >= 0)
            {
                this._model.BarIndex = candleIndex;
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returns when _model is null, as it is after Dispose.
            if (this._model == null)
            {
                return;
            }

            // Each known property maps to one service call; property names not listed here are
            // ignored.
            if (e.PropertyName == BarIndexPropertyName)
            {
                this._displaySettingsService.SetPosition(this._model.BarIndex);
            }
            else if (e.PropertyName == IsAutoSizeYAxisPropertyName)
            {
                this.ChangeIsAutoSizeYAxis();
            }
            else if (e.PropertyName == BarsPropertyName)
            {
                this.Bars = this._model.Bars;
            }
            else if (e.PropertyName == ObjectsPropertyName)
            {
                this._chartObjectService.SetObjects(this._model.Objects);
            }
            else if (e.PropertyName == IsGridLinesVisiblePropertyName)
            {
                this._layerVisibilityService.UpdateIsGridLinesVisible(this._model.IsGridLinesVisible);
            }
            else if (e.PropertyName == PeriodPropertyName)
            {
                this._periodService.SetPeriod(this._model.Period);
            }
            else if (e.PropertyName == HighLowPeriodPropertyName)
            {
                this._domainPeriodService.SetDomainPeriod(this._model.HighLowPeriod);
            }
            else if (e.PropertyName == TemplatePropertyName)
            {
                this._templateService.SetTemplate(this._model.Template);
            }
            else if (e.PropertyName == TickPropertyName)
            {
                this._tickService.SetLatestTick(this._model.Tick);
            }
            else if (e.PropertyName == IsHighLowZoneVisiblePropertyName)
            {
                this._layerVisibilityService.UpdateIsHighLowZoneVisible(this._model.IsHighLowZoneVisible);
            }
            else if (e.PropertyName == IsHorizontalLinesVisiblePropertyName)
            {
                this._layerVisibilityService.UpdateIsHorizontalLinePriceLevelVisible(this._model.IsHorizontalLinePriceLevelVisible);
            }
        }

        /// <summary>
        /// When the service is auto-sizing and the model switches to a fixed axis with bars loaded,
        /// the current visible range of the default frame is captured into the model first, so the
        /// axis freezes at what was on screen.
        /// </summary>
        private void ChangeIsAutoSizeYAxis()
        {
            // Switching back to auto-size fails this test and only passes the flag along with the
            // model's existing frozen range.
            if (this._displaySettingsService.GetAutoSizeYAxis() && this._model.IsAutoSizeYAxis == false && this._barService.GetCount() > 0)
            {
                var transformation = this._frameService.GetDefault().Container.GetInstance<IYTransformationService>();
                this._displaySettingsService.SetCenterOffsetY(0.0m);
                // Writing to the model happens before SetAutoSizeYAxis below, so the service
                // receives the freshly captured range.
                this._model.FrozenMinMaxValue = transformation.GetMinMaxValue();
            }

            // The service's flag and frozen range always end up matching the model's.
            this._displaySettingsService.SetAutoSizeYAxis(this._model.IsAutoSizeYAxis, this._model.FrozenMinMaxValue);
        }

        private void UpdateSelectedBar(BarShape[] barShapes)
        {
            // Outside crosshair mode the selected bar is left untouched.
            if (this.Model.EventHandler != SolnoTix.Charts.Enums.EventHandlerType.Crosshair)
            {
                return;
            }

            var crosshairPosition = this._crossHairService.GetPositionPoint();

            // With no crosshair position, SelectedBar keeps its value; with a position but no
            // matching shape, it becomes null.
            if (crosshairPosition != null)
            {
                // The first shape whose horizontal range contains the crosshair point wins.
                this.Model.SelectedBar = barShapes.FirstOrDefault(e => e.InHorizontalRange(crosshairPosition.Value, false))?.Bar;
            }
        }

        private bool SameChartModelsHaveAttachedTradingSystems()
        {
            // Matches on market, period and price type, and includes this chart's own model if the
            // docking service returns it.
            return this._dockingService.FindModels<IInstrumentChartViewModel>()
                .Where(e => e.MarketId == this.Model.MarketId && e.Period == this.Model.Period && e.SelectedPriceType == this.Model.SelectedPriceType)
                .SelectMany(e => e.TradingSystemRunner.GetAllIndicators()).Any();
        }

        /// <summary>
        /// These names come from property expressions once per type, so the handlers compare plain
        /// strings.
        /// </summary>
        private static readonly string IsVisiblePropertyName = PropertyName.For<ILayerVisibility>(p => p.IsVisible);
        private static readonly string BarIndexPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.BarIndex);
        private static readonly string IsAutoSizeYAxisPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.IsAutoSizeYAxis);
        private static readonly string TickPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.Tick);
        private static readonly string ObjectsPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.Objects);
        private static readonly string BarsPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.Bars);
        private static readonly string IsGridLinesVisiblePropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.IsGridLinesVisible);
        private static readonly string IsHorizontalLinesVisiblePropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.IsHorizontalLinePriceLevelVisible);
        private static readonly string PeriodPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.Period);
        private static readonly string HighLowPeriodPropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.HighLowPeriod);
        private static readonly string TemplatePropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.Template);
        private static readonly string IsHighLowZoneVisiblePropertyName = PropertyName.For<IInstrumentChartViewModel>(p => p.IsHighLowZoneVisible);

        private void BarCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change re-runs the setter with the model's current Bars rather than the sender.
            // The setter re-attaches the handler and passes the whole sequence to the bar service
            // instead of applying the delta.
            this.Bars = this._model.Bars;
        }
    }
}
