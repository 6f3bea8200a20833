using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace SolnoTix.TerminalModule.Views.Instruments
{
    /// <summary>
    /// Search bar of the market search panel: an editable box for the search mask that drops down the
    /// autocomplete names, Enter runs the search and Escape clears it, and the menu of the search's tag
    /// filters, each ticked through its toggle command, and what the last search looked for. Its data
    /// context is the panel's dockable model, whose content is the search view model.
    /// </summary>
    public class SearchForMarketToolBarView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchForMarketToolBarView"/> class.
        /// </summary>
        public SearchForMarketToolBarView()
        {
            this.BoxSearch = new ComboBox { IsEditable = true, MinWidth = 200, DisplayMemberPath = "Name" };
            this.BoxSearch.SetBinding(ComboBox.TextProperty, new Binding("Content.SearchMask") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            this.BoxSearch.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Content.AutocompleteMarket.AutoComplete"));
            this.BoxSearch.SetBinding(ComboBox.IsDropDownOpenProperty, new Binding("Content.AutocompleteMarket.IsDropDownOpen"));

            var search = new KeyBinding { Key = Key.Enter };
            BindingOperations.SetBinding(search, InputBinding.CommandProperty, new Binding("Content.SearchCommand"));
            var clear = new KeyBinding { Key = Key.Escape };
            BindingOperations.SetBinding(clear, InputBinding.CommandProperty, new Binding("Content.ClearSearchCommand"));
            this.BoxSearch.InputBindings.Add(search);
            this.BoxSearch.InputBindings.Add(clear);

            // The tag filters as the main menu shows its item lists: separators hidden, children nested.
            var filterStyle = new Style(typeof(MenuItem));
            filterStyle.Setters.Add(new Setter(HeaderedItemsControl.HeaderProperty, new Binding("Name")));
            filterStyle.Setters.Add(new Setter(ItemsControl.ItemsSourceProperty, new Binding("Children")));
            filterStyle.Setters.Add(new Setter(MenuItem.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.OneWay }));
            filterStyle.Setters.Add(new Setter(MenuItem.CommandProperty, new Binding("ToggleCommand")));
            var separator = new DataTrigger { Binding = new Binding("IsSeparator"), Value = true };
            separator.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
            filterStyle.Triggers.Add(separator);
            var filters = new MenuItem { Header = "Filter", ItemContainerStyle = filterStyle };
            filters.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Content.AutocompleteMarket.FilterItems"));

            // What the last search looked for, shown while it holds something.
            var result = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
            result.SetBinding(TextBlock.TextProperty, new Binding("Content.SearchResult"));
            result.SetBinding(UIElement.VisibilityProperty, new Binding("Content.IsResultMessageVisible") { Converter = new BooleanToVisibilityConverter() });

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(this.BoxSearch);
            panel.Children.Add(new Menu { Items = { filters } });
            panel.Children.Add(result);
            this.Content = panel;
        }

        /// <summary>
        /// Gets the box the search mask is typed in.
        /// </summary>
        public ComboBox BoxSearch { get; }
    }
}
