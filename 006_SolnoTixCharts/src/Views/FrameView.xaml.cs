/*
 * Lays out one chart frame in three columns: the child chart view, the value ruler sized from the
 * ruler template, and the y scroll view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Views
{
    internal partial class FrameView 
    {
        private readonly ChildChartView _view;  
        internal ValueRulerView Ruler { get; }

        public FrameView(ChildChartView childChartView, ValueRulerView rulerView, YScrollView yScrollView, ITemplateService templateService)
        {
            _view = childChartView;
            Ruler = rulerView;
            
            InitializeComponent();

            layoutRoot.Children.Add(_view);

            Ruler.Width = templateService.GetRulerTemplate().VeriticalRulerWidth;

            Grid.SetColumn(Ruler, 1);
            layoutRoot.Children.Add(Ruler);
    
            Grid.SetColumn(yScrollView, 2);
            layoutRoot.Children.Add(yScrollView);
        }

        internal Size GetChartSize()
        {
            // Both values are 0 until the chart view has been through layout.
            return new Size { Width = _view.ActualWidth, Height = _view.ActualHeight };
        }

        internal void SetCursor(Cursor cursor)
        {
            // Only the chart area gets the cursor; the ruler and scroll view keep their own.
            _view.Cursor = cursor;
        }
    }
}
