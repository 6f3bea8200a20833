/*
 * This WPF bitmap view forwards keyboard, mouse and size events to the ChildChartViewModel held in
 * its DataContext, passing positions relative to the view or to the source element. On
 * DrawCandlesLayerEvent it refreshes the cursor position while the mouse is over the view. A true
 * payload makes it publish ChartWasFirstTimeRenderedEvent on its event aggregator.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Events.Performance;
using SolnoTix.Charts.ViewModels;
using GALVENO.UI.Extensions;
using Prism.Events;

using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Views
{
    internal class ChildChartView : BitmapView, ISizeService
    {
        /// <summary>
        /// Casts DataContext on every access. It must already hold a ChildChartViewModel when input
        /// arrives, because each handler dereferences Model; any other type throws
        /// InvalidCastException.
        /// </summary>
        public ChildChartViewModel Model
        {
            get
            {
                return (ChildChartViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        public ChildChartView(IEventAggregator eventAggregator, IDrawRequestor drawRequestor,IDisplaySettingsService displaySettingsService
            ,Func<System.Drawing.Graphics,IDrawingContext> contextFactory) : base(drawRequestor, eventAggregator, displaySettingsService,contextFactory)
        {
            InitializeComponent();
            // Focusable lets OnMouseDown take focus, which is what makes OnKeyDown receive keys;
            // with FocusVisualStyle cleared, no focus rectangle is drawn.
            FocusVisualStyle = null;
            Focusable = true;
            eventAggregator.GetEvent<DrawCandlesLayerEvent>().Subscribe(OnDrawCandlesLayer);
            
        }

        private void OnDrawCandlesLayer(object arg)
        {
            // OnMouseMove sets IsActive to true and OnMouseLeave sets it to false, so the cursor
            // is tracked only while the mouse is over the view.
            if (Model.IsActive)
            {
                Model.UpdateCursorPosition(this.GetMouseRelativePosition());
            }
            // Only a boolean true payload counts as the first render; false, null or any other
            // type skips the publish.
            if (arg is bool && (bool)arg)
            {
                var e = EventAggregator.GetEvent<ChartWasFirstTimeRenderedEvent>();
                e?.Publish(null);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Model.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            Model.OnMouseWheel(e.GetMouseRelativePosition(), e.Delta);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            if (!IsFocused)
            {
                Focus();
            }
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            Model.OnMouseRightButtonDown(e.GetMouseRelativePosition(), e.LeftButton);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The position is measured relative to the element that raised the event, which may be
            // a child rather than this view.
            var source = (IInputElement)e.Source;
            Model.OnMouseLeftButtonDown(source, source.GetMouseRelativePosition());
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Model.OnMouseLeftButtonUp(e.GetMouseRelativePosition());
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            Model.IsActive = false;
            Model.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
                
            Model.IsActive = true;
            Model.OnMouseMove(e.GetMouseRelativePosition());
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Model.OnRenderSizeChanged(sizeInfo.NewSize, sizeInfo.PreviousSize);
        }
    }
}
