using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SolnoTix.Charts.ViewModels;

namespace SolnoTix.Charts.Views
{
    /// <summary>
    /// The vertical scroll bar beside a pane's value ruler, bound to its <see cref="YScrollViewModel"/>:
    /// moving it writes the value back to the model.
    /// </summary>
    internal class YScrollView : ScrollBar
    {
        public YScrollView(YScrollViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            DataContext = model;
            Orientation = Orientation.Vertical;
            SetBinding(VisibilityProperty, nameof(YScrollViewModel.Visibility));
            SetBinding(MinimumProperty, nameof(YScrollViewModel.MinValue));
            SetBinding(MaximumProperty, nameof(YScrollViewModel.MaxValue));
            SetBinding(SmallChangeProperty, nameof(YScrollViewModel.ChangeStep));
            SetBinding(LargeChangeProperty, nameof(YScrollViewModel.ChangeStep));
            SetBinding(ValueProperty, new Binding(nameof(YScrollViewModel.Value)) { Mode = BindingMode.TwoWay });
        }
    }
}
