/*
 * Stacks chart frames as rows of one Grid, with a 3-unit separator row between each pair of
 * frames. FrameCollectionChangedEvent supplies the current frame models, which are matched by Id
 * to existing entries so their views are reused. The grid is then rebuilt from scratch with
 * non-trend frames first and trend frames last. Heights of non-trend rows flow back into their
 * models, so dragging a GridSplitter changes the model, while trend frames sit behind fixed
 * rectangles. InvalidateChartAreasEvent reapplies the ruler width and splitter colour from the
 * template service.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.UI.Helpers;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Views
{
    internal class FrameAreaView : ContentControl, IFrameArea
    {
        private const double SplitterHeight = 3;
        private readonly IFrameViewFactory _frameViewFactory;
        private readonly ITemplateService _templateService;
        private readonly Grid _layoutGrid;
        private Cursor _cursor;
        /// <summary>
        /// Starts empty rather than null, so lookups and ShowFrames work before the first
        /// collection event.
        /// </summary>
        private Frame[] _frames = new Frame[0];

        public FrameAreaView(IFrameViewFactory frameViewFactory, ITemplateService templateService, IEventAggregator eventAggregator)
        {
            if (frameViewFactory == null) 
                throw new ArgumentNullException("frameViewFactory");
            if (templateService == null) 
                throw new ArgumentNullException("templateService");
            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");

            UseLayoutRounding = true;

            _layoutGrid = new Grid { SnapsToDevicePixels = true };
            Content = _layoutGrid;
        
            _frameViewFactory = frameViewFactory;
            _templateService = templateService;

            eventAggregator.GetEvent<InvalidateChartAreasEvent>().Subscribe(OnInvalidateChartAreasEvent);
            eventAggregator.GetEvent<FrameCollectionChangedEvent>().Subscribe(OnFrameCollectionChanged);
        }

        internal void SetCursor(Cursor cursor)
        {
            _cursor = cursor;
            
            // Only the views shown now are updated here; AddChartFrame applies the stored cursor
            // to views added later.
            _layoutGrid.Children
                .OfType<FrameView>()
                .Foreach(e => e.SetCursor(_cursor));
        }
        public Size GetFrameSize(IFrame frame)
        {
            // The frame must currently be shown; for an unknown Id GetFrameView returns null and
            // the call throws.
            return GetFrameView(frame.Id).GetChartSize();
        }
        public Size GetRulerSize(IFrame frame)
        {
            var view = GetFrameView(frame.Id);
            return new Size(view.Ruler.ActualWidth, view.Ruler.ActualHeight);
        }

        private void OnFrameCollectionChanged(IFrame[] updatedFrames)
        {
            // The whole list is replaced, so frames missing from updatedFrames are dropped with
            // their views, and order follows updatedFrames.
            _frames  = updatedFrames
                .Select(e =>
                        {
                            var frame = GetFrame(e);
                            if (frame == null)
                            {
                                frame = new Frame();
                                frame.Model = e;
                            }
                            return frame;
                        }
                       )
                .ToArray();
            
            ShowFrames();
        }
        private void OnInvalidateChartAreasEvent(object state)
        {
            UpdateVerticalRulerWidth();
            RepaintSplitters();
        }

        private Frame GetFrame(IFrame model)
        {
            // Matching is by Id only, and the existing entry takes the newer model object so its
            // view is kept.
            var frame = _frames.FirstOrDefault(e => e.Model.Id == model.Id);
            if (frame != null)
                frame.Model = model;

            return frame;
        }

        private void ShowFrames()
        {
            // Every call rebuilds all rows and children from _frames.
            _layoutGrid.RowDefinitions.Clear();
            _layoutGrid.Children.Clear();
            
            if (_frames.IsEmpty()) return;
            
            SetDefaultHeightForNewFrames();

            // Trend frames always end up at the bottom, e.g. input [trend A, non-trend B,
            // non-trend C] gives rows B, C, A.
            _frames
                .Where(e => e.Model.Type != FrameType.Trend)
                .Foreach(AddFrame);

            _frames
                .Where(e => e.Model.Type == FrameType.Trend)
                .Foreach(AddFrame);
        }
        private void SetDefaultHeightForNewFrames()
        {
            // Any non-auto height of value 0, pixel or star, becomes the default star height, e.g.
            // existing 2* and 4* give a new frame 3*.
            var defaultHeight = new GridLength(GetDefaultHeight(), GridUnitType.Star);
            _frames
                .Where(p => !p.Model.Height.IsAuto && p.Model.Height.Value == 0)
                .Foreach(p => p.Model.Height = defaultHeight);
        }
        private double GetDefaultHeight()
        {
            // With no positive star heights to average, new frames get 1*.
            if (!_frames.Any(p => p.Model.Height.IsStar && p.Model.Height.Value > 0)) return 1;
            return _frames
                .Where(p => p.Model.Height.IsStar && p.Model.Height.Value > 0)
                .Average(p => p.Model.Height.Value);
        }
        private void AddFrame(Frame frame)
        {
            // A separator goes above every frame except the first, since only the first frame
            // finds the grid with no rows.
            if (_layoutGrid.RowDefinitions.Count > 0)
                AddSplitter(frame.Model);

            AddChartFrame(frame);
        }
        private void AddChartFrame(Frame frame)
        {
            var model = frame.Model;
            // Read before the binding is attached, because a OneWayToSource binding pushes the
            // row's default height into model.Height when it activates; setting Height below
            // restores the saved value, and the binding writes it back.
            var height = model.Height;
            var row = _layoutGrid.RowDefinitions.Count;
            var rowDefinition = new RowDefinition{Tag = model, MinHeight = 20};
            if (model.Type != FrameType.Trend)
            {
                var bindingHelper = new Binding
                {
                    Source = model,
                    Path = new PropertyPath(PropertyName.For<IFrame>(p => p.Height)),
                    Mode = BindingMode.OneWayToSource
                };
                rowDefinition.SetBinding(RowDefinition.HeightProperty, bindingHelper);
            }
            rowDefinition.Height = height;
            _layoutGrid.RowDefinitions.Add(rowDefinition);
            // A new view is created when none exists yet or the model has no Container; otherwise
            // the earlier view is moved into the new row.
            if (frame.View == null || frame.Model.Container == null)
            {
                frame.View = _frameViewFactory.Create(model);
            }

            frame.View.SetCursor(_cursor);
            Grid.SetRow(frame.View, row);
            _layoutGrid.Children.Add(frame.View);
        }
        private void AddSplitter(IFrame newFrame)
        {
            // The frame below the separator decides its kind: a resizable GridSplitter for a
            // non-trend frame, a fixed Rectangle for a trend frame.
            var rowSplitter = newFrame.Type != FrameType.Trend 
                ? (FrameworkElement)new GridSplitter { Background = GetSplitterColor(), ResizeDirection = GridResizeDirection.Rows }
                : (FrameworkElement)new Rectangle { Fill = GetSplitterColor() };
            
            rowSplitter.Tag = newFrame;
            rowSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            // The separator's row index equals the row count, i.e. the row added two lines below.
            Grid.SetRow(rowSplitter, _layoutGrid.RowDefinitions.Count);

            var rowDefinition = new RowDefinition { Height = new GridLength(SplitterHeight), Tag = newFrame };
            _layoutGrid.RowDefinitions.Add(rowDefinition);
            _layoutGrid.Children.Add(rowSplitter);
        }
        private void UpdateVerticalRulerWidth()
        {
            var newWidth = _templateService.GetRulerTemplate().VeriticalRulerWidth;
            _layoutGrid.Children
                .OfType<FrameView>()
                .Foreach(p => p.Ruler.Width = newWidth);
        }
        private void RepaintSplitters()
        {
            var brush = GetSplitterColor();
            _layoutGrid.Children
                .OfType<GridSplitter>()
                .Foreach(s => s.Background = brush);
        }
        private System.Windows.Media.Brush GetSplitterColor()
        {
            return _templateService.GetSurfaceTemplate().SplitterColor.ToBrush();
        }
        private FrameView GetFrameView(Guid frameId)
        {
            // Null when no frame has this Id or its view has not been created.
            return _frames.Where(t => t.Model.Id == frameId).Select(t => t.View).FirstOrDefault();
        }

        /// <summary>
        /// Pairs a frame model with its view so the view survives collection updates.
        /// </summary>
        private class Frame
        {
            public FrameView View { get; set; }
            public IFrame Model { get; set; }
        }
    }
}
