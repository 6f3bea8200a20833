/*
 * Hosts one instrument chart built from a ChartBootstrapper. Init gets a container from the
 * bootstrapper and creates three child views: the frame area spanning the top grid row, the
 * horizontal date ruler, and a fake vertical scroll view beside the ruler. Init also hooks the
 * model's menu requests and the template and localization events. Template invalidation resizes
 * the rulers and recolours the placeholder areas. OnClose removes the children, unsubscribes and
 * drops every reference, so Init must run first and each member that uses the services or child
 * views needs it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxneDor.Collections;
using GALVENO.Services.Localization;
using GALVENO.UI.Extensions;
using GALVENO.UI.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;
using LightInject;
using Telerik.Windows.Controls;

namespace SolnoTix.Charts.Views
{
    public sealed partial class ChartView : IChartView
    {
        /// <summary>
        /// Floor for the date ruler height, used alone when the crosshair is hidden.
        /// </summary>
        private const double HorizontalRulerHeight = 30;
        private ITemplateService _templateService;
        private IGdiService _gdiService;
        private ILayerVisibilityService _layerVisibilityService;

        private YFakeScrollView _fakeScrollView;
        private DateRulerView _horizonalRuler;
        private FrameAreaView _frameArea;
        private IInstrumentChartViewModel _model;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Resolved from the global ServiceLocator in the constructor and used only for
        /// localization events; _eventAggregator is the per-chart aggregator supplied by the
        /// bootstrapper.
        /// </summary>
        private IEventAggregator _globalEventAggregator;
        public IFrameArea FrameArea => _frameArea;

        public ChartView()
        {
            InitializeComponent();
            _globalEventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// Precondition: Init has run and OnClose has not, because _eventAggregator and _model are
        /// dereferenced here.
        /// </summary>
        public void OnClose()
        {
            _templateService = null;
            _gdiService = null;
            _layerVisibilityService = null;

            layoutRoot.Children.Remove(_fakeScrollView);
            layoutRoot.Children.Remove(_horizonalRuler);
            layoutRoot.Children.Remove(_frameArea);

            _frameArea = null;
            _fakeScrollView = null;
            _horizonalRuler = null;

            _eventAggregator.GetEvent<InvalidateChartAreasEvent>().Unsubscribe(OnChartTemplateChanged);
            _eventAggregator = null;

            _globalEventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);
            _model.MenuRequested -= ModelMenuRequested;
            _model = null;

            // The Popup hosting the context menu, if found, has its DataContext cleared so it no
            // longer refers to the chart's data.
            var popup = contextMenu.ParentOfType<System.Windows.Controls.Primitives.Popup>();
            if (popup != null)
            {
                popup.DataContext = null;
            }
        }

        public void Init(ChartBootstrapper bootstrapper, IInstrumentChartViewModel model)
        {
            // The returned container resolves the date ruler view model and the drawing context
            // factory below.
            var container = bootstrapper.Initialize(this, model);
            _templateService = bootstrapper.TemplateService;
            _gdiService = bootstrapper.GdiService;
            _layerVisibilityService = bootstrapper.LayerVisibilityService;
            
            _model = model;

            var dateRulerViewModel = container.GetInstance<DateRuleViewModel>();
            var eventAggregator = bootstrapper.EventAggregator;
            var drawRequestor = bootstrapper.DrawingRequestor;
            var displaySettingsService = bootstrapper.DisplaySettingsService;
            _horizonalRuler = new DateRulerView(dateRulerViewModel, eventAggregator, drawRequestor, displaySettingsService, container.GetInstance<Func<System.Drawing.Graphics, IDrawingContext>>());
            _frameArea = new FrameAreaView(bootstrapper.FrameViewFactory, bootstrapper.TemplateService, bootstrapper.EventAggregator);
            _frameArea.Name = "FrameAreaViewOld";


            // Later resolutions of DateRulerView from this container return this same instance.
            container.RegisterInstance(_horizonalRuler);
            
            // The frame area takes all three columns of row 0, while row 1 holds the ruler in
            // column 0 and the fake scroll view in column 1.
            Grid.SetColumnSpan(_frameArea, 3);
            layoutRoot.Children.Add(_frameArea);

            Grid.SetRow(_horizonalRuler, 1);
            layoutRoot.Children.Add(_horizonalRuler);

            _fakeScrollView = new YFakeScrollView(new YFakeScrollViewModel(bootstrapper.EventAggregator, bootstrapper.ModelTracker));

            Grid.SetColumn(_fakeScrollView, 1);
            Grid.SetRow(_fakeScrollView, 1);
            layoutRoot.Children.Add(_fakeScrollView);

            // Must follow the assignments above, because UpdateRulers uses the template, GDI and
            // layer visibility services and the ruler view.
            UpdateRulers();
            _model.MenuRequested += ModelMenuRequested;

            _eventAggregator = bootstrapper.EventAggregator;
            _eventAggregator.GetEvent<InvalidateChartAreasEvent>().Subscribe(OnChartTemplateChanged);

            _globalEventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged);
        }

        private void OnLocalizationChanged(EventArgs eventArgs)
        {
            contextMenu.IsOpen = true;
            contextMenu.IsOpen = false;
        }

        private void OnChartTemplateChanged(object obj)
        {
            UpdateRulers();
            UpdatePlaceHolderBackground();
        }
        private void UpdateRulers()
        {
            rulerColumn.Width = new GridLength(_templateService.GetRulerTemplate().VeriticalRulerWidth);
            _horizonalRuler.Height = GetHorizontalRulerHeight();
        }
        private double GetHorizontalRulerHeight()
        {
            // Example: with the crosshair visible, a crosshair font 36 high gives a 36 ruler,
            // while a font 14 high keeps the floor of 30.
            if (!_layerVisibilityService.IsCrossHairVisible()) return HorizontalRulerHeight;
            return Math.Max(_gdiService.GetFontInfo(_templateService.GetCrossHairTemplate().Font).Height, HorizontalRulerHeight);
        }
        private void UpdatePlaceHolderBackground()
        {
            var color = _templateService.GetRulerTemplate().BackgroundColor;
            placeHolderRect.Fill = color.ToBrush();
            _fakeScrollView.FakeScrollBarBorder.Background = color.ToBrush();
        }
        private void ModelMenuRequested(object sender, MenuRequestedEventArgs e)
        {
            // Items from an earlier request are cleared first, so the menu shows only this
            // request's root items.
            contextMenu.Items.Clear();
            foreach (var item in e.RootItems) contextMenu.Items.Add(item);
            contextMenu.Visibility = Visibility.Visible;
        }
        private void ContextMenuOnClosed(object sender, RoutedEventArgs e)
        {
            // Hiding and clearing on close means the next MenuRequested always starts from an
            // empty menu.
            contextMenu.Visibility = Visibility.Collapsed;
            contextMenu.Items.Clear();
        }
        
        private Cursor _cursor;
        Cursor IChartView.Cursor
        {
            get { return _cursor; }
            set
            {
                _cursor = value;
                // The frame area stores the cursor and applies it to frame views it creates later,
                // not only to the current ones.
                _frameArea.SetCursor(_cursor);
            }
        }
        T IChartView.GetChildren<T>()
        {
            // First throws if layoutRoot has no child of type T.
            return layoutRoot.Children.OfType<T>().First();
        }
        System.Drawing.Image IChartView.ToImage()
        {
            // The explicit interface member is not visible through this, so the call binds to a
            // ToImage extension method and does not recurse.
            return this.ToImage();
        }
    }
}
