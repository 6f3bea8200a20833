/*
 * Owns one private InstrumentTileViewDrawingVisual, created per wrapper and not taken from the
 * factory pool. On Loaded and on every DataContext change, the wrapper copies its DataContext to
 * the tile and attaches it as Child. On Unloaded it detaches the tile.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls
{
    public class InstrumentTileViewDrawingVisualChartWrapper : Decorator
    {
        private readonly InstrumentTileViewDrawingVisual _instrumentTileView;

        public InstrumentTileViewDrawingVisualChartWrapper()
        {
            _instrumentTileView = new InstrumentTileViewDrawingVisual();

            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateChild();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateChild();
        }


        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removes the tile from the visual tree while the wrapper is unloaded; the next Loaded
            // attaches it again.
            Child = null;
        }

        private void UpdateChild()
        {
            // reset datacontext or drawing visual StackOverflow ошибка
            if (_instrumentTileView.DataContext == DataContext)
            {
                // Assigning a value equal to the current DataContext raises no DataContextChanged.
                // Clearing it first forces the tile to rerun its handler and refill for the same
                // model.
                _instrumentTileView.DataContext = null;
            }

            _instrumentTileView.DataContext = DataContext;
            Child = _instrumentTileView;
        }
    }
}
