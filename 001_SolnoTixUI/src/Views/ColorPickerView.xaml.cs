/*
 * User control whose button opens a color dialog for the ColorPropertyItem it is bound to. On
 * click, it resolves services once and takes a starting color from the item's Example brush,
 * falling back to black. It then shows ChooseColorView with a ChooseColorViewModel. The callback
 * passed to SetColor writes the view model's SelectedColor back into the item's Value as a new
 * ColorModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Microsoft.Practices.ServiceLocation;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.Views
{
    public partial class ColorPickerView : UserControl
    {
        private static readonly Color DefaultColor = Colors.Black;

        private IInteractionService _interactionService;
        private IServiceLocator _container;

        public ColorPickerView()
        {
            InitializeComponent();
        }

        private void RadButtonClick(object sender, RoutedEventArgs e)
        {
            // Both services are resolved together on the first click only, so checking one field
            // covers both.
            if (_container == null)
            {
                _container = ServiceLocator.Current.GetInstance<IServiceLocator>();
                _interactionService = ServiceLocator.Current.GetInstance<IInteractionService>();
            }

            // The DataContext must be a ColorPropertyItem, or this cast fails.
            var curentModel = (ColorPropertyItem)DataContext;
            var curerntColor = GetColor(curentModel.Example);

            var model = _container.GetInstance<ChooseColorViewModel>();
            model.SetColor(curerntColor ?? DefaultColor, () =>
                {
                    curentModel.Value = new SolnoTix.UI.ViewModels.Properties.ColorModel { Color = model.SelectedColor };
                });
            _interactionService.ShowDialog<ChooseColorView>(model);
        }

        private Color? GetColor(Brush brush)
        {
            var singleColorBrush = brush as SolidColorBrush;
            if (singleColorBrush != null)
                return singleColorBrush.Color;

            // A gradient gives only its first stop's color, and a gradient with no stops yields
            // null.
            var gradient = brush as GradientBrush;
            if (gradient != null && gradient.GradientStops.Count > 0)
                return gradient.GradientStops[0].Color;

            return null;
        }
    }
}
