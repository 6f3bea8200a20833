using System;
using System.Windows;
using System.Windows.Controls;
using SolnoTix.Charts.ViewModels;

namespace SolnoTix.Charts.Views
{
    /// <summary>
    /// Fills the corner below the panes' vertical scroll bars, beside the date ruler, in the ruler
    /// colour; it is shown while the scroll bars are, as its model tells.
    /// </summary>
    internal class YFakeScrollView : UserControl
    {
        public YFakeScrollView(YFakeScrollViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            DataContext = model;
            Width = SystemParameters.VerticalScrollBarWidth;
            FakeScrollBarBorder = new Border();
            Content = FakeScrollBarBorder;
            SetBinding(VisibilityProperty, nameof(YFakeScrollViewModel.Visibility));
        }

        /// <summary>
        /// Gets the border painted in the ruler colour.
        /// </summary>
        public Border FakeScrollBarBorder { get; }
    }
}
