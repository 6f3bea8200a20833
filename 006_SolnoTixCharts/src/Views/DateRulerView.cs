/*
 * Bitmap-backed view for the date ruler that only checks its view model and binds it as
 * DataContext. Rendering, event wiring and the ISizeService members come from BitmapView.
 */
using System;
using System.Drawing;
using System.Windows;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.ViewModels;
using Prism.Events;

namespace SolnoTix.Charts.Views
{
    internal class DateRulerView : BitmapView, ISizeService
    {
        public DateRulerView(
            DateRuleViewModel model, 
            IEventAggregator eventAggregator, 
            IDrawRequestor drawRequestor,
            IDisplaySettingsService displaySettingsService,
            Func<Graphics, IDrawingContext> contextFactory)
            :base(drawRequestor,eventAggregator, displaySettingsService, contextFactory)
        {
            // Rejected before binding so the view is never created without something to draw.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            DataContext = model;
        }
    }
}
