/*
 * Builds the symbol dialog in code rather than XAML: a list whose item template makes one square
 * button per symbol, and a wrap panel lays the buttons out in rows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Controls;

namespace SolnoTix.Charts.Views
{
    /// <summary>
    /// Dialog of the chart symbols: one button per symbol, and pressing it selects that symbol and
    /// closes the dialog.
    /// </summary>
    public class SymbolListView : CiWindow
    {
        public SymbolListView(SymbolListViewModel model)
            : base(model)
        {
            // Inside the item template each button's data context is its symbol item, so Name and
            // SelectSymbolCommand are read from that item.
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetBinding(ContentControl.ContentProperty, new Binding("Name"));
            button.SetBinding(Button.CommandProperty, new Binding("SelectSymbolCommand"));
            button.SetBinding(Button.CommandParameterProperty, new Binding("Name"));
            button.SetValue(FrameworkElement.WidthProperty, 32.0);
            button.SetValue(FrameworkElement.HeightProperty, 32.0);

            // 13 × 32 = 416 pixels wide, so the wrap panel fits 13 buttons per row before starting
            // the next.
            var list = new ItemsControl
            {
                ItemsSource = model.Symbols,
                ItemTemplate = new DataTemplate { VisualTree = button },
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel))),
                Width = 13 * 32
            };
            Content = list;
        }
    }
}
