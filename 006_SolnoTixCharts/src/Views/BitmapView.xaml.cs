/*
 * Renders a DrawingViewModel into an offscreen GDI+ bitmap and shows the result in the imageHolder
 * element. Each RedrawRequestedEvent draws the model through a drawing context built over the
 * adapter's bitmap, then publishes the adapter's image source. Layout size changes resize the
 * bitmap and then ask the draw requestor for a redraw. The model comes from the DataContext, and a
 * static constructor installs a sealed default style that forces left-to-right flow.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Core;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;

namespace SolnoTix.Charts.Views
{
    public partial class BitmapView : UserControl
    {
        protected readonly IEventAggregator EventAggregator;
        private readonly Func<Graphics, IDrawingContext> _contextFactory;
        private readonly IDrawRequestor _drawRequestor;
        private readonly IDisplaySettingsService _displaySettingsService;
        private DrawingViewModel _model;
        /// <summary>
        /// Set for the length of one redraw, so a redraw event raised while the model is drawing
        /// returns early instead of drawing into the same bitmap again.
        /// </summary>
        private bool _isInRedraw;

        static BitmapView()
        {
            // The default style is registered once per type, so every BitmapView instance starts
            // from the same sealed style.
            StyleProperty.OverrideMetadata(typeof(BitmapView), new FrameworkPropertyMetadata(CreateDefaultStyles()));
        }

        public BitmapView(IDrawRequestor drawRequestor, IEventAggregator eventAggregator, IDisplaySettingsService displaySettingsService, Func<Graphics, IDrawingContext> contextFactory)
        {
            InitializeComponent();
            _drawRequestor = drawRequestor;
            _displaySettingsService = displaySettingsService;
            _contextFactory = contextFactory;
            EventAggregator = eventAggregator;
            EventAggregator.GetEvent<RedrawRequestedEvent>().Subscribe(OnRedrawRequestedEvent);
        }

        /// <summary>
        /// Owns the bitmap being drawn and its image source; its size is changed only by
        /// RecreateBitmaps.
        /// </summary>
        private readonly Helpers.BitmapAdapterBase _adapter = new Helpers.BitmapAdapter();

        public int GetWidth()
        {
            // The adapter width is scaled by Screen.ScaleX and truncated, e.g. width 400 with
            // ScaleX 1.25 gives 500.
            return (int)(_adapter.Width * Screen.ScaleX);
        }
        public int GetHeight()
        {
            return (int)(_adapter.Height * Screen.ScaleY); 
        }

        private void OnRedrawRequestedEvent(object payload)
        {
            // Drawing is skipped while hidden, while the bitmap has a zero side, before a
            // DrawingViewModel is bound, or during a redraw already in progress.
            if (!IsVisible || _adapter.Height == 0 || _adapter.Width == 0 || _model == null || _isInRedraw) return;
            _isInRedraw = true;
            try
            {
                // The Graphics is disposed before Update runs, so the adapter publishes a finished
                // bitmap.
                using (var g = Graphics.FromImage(_adapter.Bitmap))
                {
                    _model.DrawContent(_contextFactory(g));
                }
                _adapter.Update();
                imageHolder.Source = _adapter.ImageSource;
            }
            finally
            {
                // Reset in finally, so an exception in DrawContent does not block every later
                // redraw.
                _isInRedraw = false;
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.PreviousSize.Height == 0 || sizeInfo.PreviousSize.Width == 0)
            {
                // Going from a zero-sized layout to a real size resets the display min/max before
                // the first bitmap is drawn.
                _displaySettingsService.ResetMinMax();
            }
            RecreateBitmaps(sizeInfo.NewSize.Width, sizeInfo.NewSize.Height);
            _drawRequestor.Redraw();
        }

        private void BitmapView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any DataContext that is not a DrawingViewModel yields null, which disables drawing
            // through the check in OnRedrawRequestedEvent.
            _model = e.NewValue as DrawingViewModel;
        }

        private static Style CreateDefaultStyles()
        {
            Style style = new Style(typeof(BitmapView), null)
            {
                Setters =
                {
                    new Setter(FlowDirectionProperty, FlowDirection.LeftToRight),
                }
            };
            style.Seal();
            return style;
        }
        private void RecreateBitmaps(double width, double height)
        {
            // Sizes of 1 or less keep the previous bitmap; fractional sizes are truncated, e.g.
            // 300.7 by 200.2 becomes 300 by 200.
            if (width > 1 && height > 1)
                _adapter.Resize((int)width, (int)height);
        }
    }
}
