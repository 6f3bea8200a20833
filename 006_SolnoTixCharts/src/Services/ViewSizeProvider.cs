/*
 * Answers size queries for a chart view. The date ruler size is read from the view's DateRulerView
 * child's actual dimensions, and frame and value-ruler sizes are delegated to the view's
 * FrameArea.
 */
using System;
using System.Windows;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Views;

namespace SolnoTix.Charts.Services
{
    public class ViewSizeProvider : IViewSizeProvider
    {
        private readonly IChartView _view;

        public ViewSizeProvider(IChartView view)
        {
            // A null view is rejected here, so the getters use _view unchecked.
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            _view = view;
        }

        public Size GetDateRulerSize()
        {
            DateRulerView dateRulerrView = _view.GetChildren<DateRulerView>();

            return new Size
            {
                Width = dateRulerrView.ActualWidth,
                Height = dateRulerrView.ActualHeight
            };
        }

        public Size GetChildChartSize(IFrame frame)
        {
            return _view.FrameArea.GetFrameSize(frame);
        }

        public Size GetValueRulerSize(IFrame frame)
        {
            return _view.FrameArea.GetRulerSize(frame);
        }
    }
}
