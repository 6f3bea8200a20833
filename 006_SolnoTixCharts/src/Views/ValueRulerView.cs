using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Extensions;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;
using Prism.Events;

namespace SolnoTix.Charts.Views
{
    /// <summary>
    /// Draws a pane's value (Y) ruler; its content comes from the view model set as its data
    /// context, and the mouse input goes to that model in coordinates relative to the ruler.
    /// </summary>
    public class ValueRulerView : BitmapView, ISizeService
    {
        public ValueRulerViewModel Model
        {
            get { return (ValueRulerViewModel)DataContext; }
        }

        public ValueRulerView(
            ValueRulerViewModel model,
            IEventAggregator eventAggregator,
            IDrawRequestor drawRequestor,
            IDisplaySettingsService displaySettingsService,
            Func<Graphics, IDrawingContext> contextFactory)
            : base(drawRequestor, eventAggregator, displaySettingsService, contextFactory)
        {
            // Fails at construction rather than leaving a view with no data context to draw from.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            DataContext = model;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The ruler captures the mouse so a drag that leaves it still reaches the model.
            CaptureMouse();
            Model.OnMouseLeftButtonDown(this, this.GetMouseRelativePosition());
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
            Model.OnMouseLeftButtonUp(e.GetMouseRelativePosition());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Model.OnMouseMove(e.GetMouseRelativePosition());
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            Model.OnMouseLeave(e);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // The ruler keeps no balloon positions of its own; the chart pane moves them.
            base.OnRenderSizeChanged(sizeInfo);
        }
    }
}
