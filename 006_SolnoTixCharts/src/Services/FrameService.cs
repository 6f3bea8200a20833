/*
 * Keeps an array of the visible chart frames in step with a frame collection and the chart type
 * service, and publishes that array through an event aggregator each time it is rebuilt. Init
 * supplies the collection and must run before GetDefault or the frame-id Resolve overload, which
 * read state it sets. The Resolve overloads fetch instances from the shared container or from one
 * frame's own container.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using IxneDor.Interfaces;
using IContainer = IxneDor.Interfaces.IContainer;
using LightInject;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public class FrameService : IFrameService, IServiceLocator
    {
        private IFrame[] _visibleFrames;
        private IFrameCollection _frames;
        private readonly IChartTypeService _chartTypeService;
        private readonly IContainer _container;
        private readonly FrameCollectionChangedEvent _frameCollectionChangedEvent;
        public FrameService(IEventAggregator eventAggregator, IChartTypeService chartTypeService, IContainer container)
        {
            if (chartTypeService == null)
            {
                throw new ArgumentNullException("chartTypeService");
            }
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            _chartTypeService = chartTypeService;
            _container = container;
            // The subscription starts in the constructor, so the handler can fire before Init has
            // supplied any frames.
            _chartTypeService.PropertyChanged += OnChartTypeServicePropertyChanged;
            _frameCollectionChangedEvent = eventAggregator.GetEvent<FrameCollectionChangedEvent>();
        }
        public IFrame GetDefault()
        {
            // Picks the first visible frame of type Bars, or null if there is none.
            return _visibleFrames.FirstOrDefault(p => p.Type == FrameType.Bars);
        }
        public void Init(IFrameCollection frames)
        {
            _frames = frames;
            _frames.CollectionChanged += OnFramesCollectionChanged;
            UpdateVisibleFrames();
        }
        private void OnChartTypeServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ChartType")
            {
                UpdateVisibleFrames();
            }
        }
        private void OnFramesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateVisibleFrames();
        }
        private void UpdateVisibleFrames()
        {
            // Chart type changes that arrive before Init are ignored until a collection exists.
            if (_frames == null)
            {
                return;
            }
            // With PriceBar every frame stays visible; with any other bar type only Bars frames
            // do, so frames [Bars, other] become [Bars].
            if (_chartTypeService.BarType == BarType.PriceBar)
            {
                _visibleFrames = _frames.ToArray();
            }
            else
            {
                _visibleFrames = _frames.Where(e => e.Type == FrameType.Bars).ToArray();
            }
            // Subscribers get the array on each rebuild, even if its contents did not change.
            _frameCollectionChangedEvent.Publish(_visibleFrames);
        }
        public T Resolve<T>()
        {
            return _container.GetInstance<T>();
        }
        public T Resolve<T>(string name)
        {
            return _container.GetInstance<T>(name);
        }
        public T Resolve<T>(Guid frameId)
        {
            // First throws InvalidOperationException when no frame has this id.
            return _frames.First(e => e.Id == frameId).Container.GetInstance<T>();
        }
    }
}
