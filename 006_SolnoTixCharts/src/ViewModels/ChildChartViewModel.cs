/*
 * Turns mouse movement and wheel input over a chart pane into cursor-position events. Each input
 * goes to the base class's handler dispatch first, then the screen point is converted to a price
 * value and a bar index. A CursorPositionChangedEvent is published through the event aggregator
 * only when that pair differs from the last one published. Shrinking the pane also triggers a
 * refresh of balloon positions.
 */
using System.Windows;
using IxneDor.Logging;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    internal class ChildChartViewModel : HandledDrawingViewModel
    {
        private readonly ITradeObjectManipulator _tradeObjectManipulator;
        private readonly IBarService _barService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        private readonly CursorPositionChangedEvent _cursorPositionChangedEvent;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly ITemplateService _templateService;
        /// <summary>
        /// Last published cursor arguments, used to suppress duplicate events; it is never cleared
        /// once set.
        /// </summary>
        private CursorPositionChangedEventArgs _previous;

        protected override System.Drawing.Color BackgroundColor
        {
            get { return _templateService.GetSurfaceTemplate().BackgroundColor; }
        }

        protected override bool CanDraw
        {
            // With no bars, DrawContent only clears the background and UpdateCursorPosition
            // publishes nothing.
            get { return _barService.GetCount() > 0; }
        }

        public bool IsActive { get; set; }

        public ChildChartViewModel(
            ITradeObjectManipulator tradeObjectManipulator,
            IBarService barService,
            ITemplateService templateService,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            IEventAggregator eventAggregator,
            IChartLayerFactory layerFactory,
            IFrameHolder frameHolder,
            IEventHandlerHolder eventHandlerHolder,
            ILogger logger,
            IDisplaySettingsService displaySettingsService)
            : base(eventHandlerHolder, frameHolder, layerFactory, logger)
        {
            _templateService = templateService;
            _tradeObjectManipulator = tradeObjectManipulator;
            _barService = barService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _displaySettingsService = displaySettingsService;
            _cursorPositionChangedEvent = eventAggregator.GetEvent<CursorPositionChangedEvent>();
        }

        public void UpdateCursorPosition(Point position)
        {
            // IsActive is set from outside, so inactive panes stay silent even while they receive
            // mouse input.
            if (!IsActive || !CanDraw)
            {
                return;
            }
            // Half a bar's on-screen width: item width times horizontal zoom over two, e.g. width
            // 8 at zoom 1.5 gives 6.
            var halfBarWidth = _displaySettingsService.GetItemWidth()
                               * _displaySettingsService.GetZoomX() / 2.0m;


            var value = _yTransformationService.GetValueByY((int)position.Y);
            // X is shifted right by that half width before the lookup, so with a half width of 6 a
            // cursor at X=100 is resolved at X=106; both coordinates are truncated to int.
            var barInendex = _xTransformationService.GetIndexByScreenX((int)(position.X + (double) halfBarWidth));

            // Publishes only when the bar index or the value changes, so small moves inside one
            // bar and price level raise no event.
            if (_previous != null && _previous.BarIndex == barInendex && _previous.Value == value)
            {
                return;
            }

            _previous = new CursorPositionChangedEventArgs(value, barInendex);

            _cursorPositionChangedEvent.Publish(_previous);
        }

        public override void OnMouseWheel(Point point, int delta)
        {
            base.OnMouseWheel(point, delta);
            // Runs after the base handler, so the conversion reads whatever zoom and offset state
            // the handler has left.
            UpdateCursorPosition(point);
        }

        public override void OnMouseMove(Point e)
        {
            base.OnMouseMove(e);
            UpdateCursorPosition(e);
        }

        public void OnRenderSizeChanged(Size newSize, Size previousSize)
        {
            // Only shrinking in either dimension repositions balloons; pure growth leaves them as
            // they are.
            if (newSize.Width < previousSize.Width
                || newSize.Height < previousSize.Height)
            {
                _tradeObjectManipulator.UpdateBalloonPositions();
            }
        }
    }
}
