/*
 * A decorator that owns one InstrumentTile it creates itself. On load or on a data context change
 * it hands the tile its own DataContext and shows it, and on unload it removes the tile as its
 * child.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public class TileChartHolder : Decorator
    {
        private readonly InstrumentTile ucTileChart;

        public TileChartHolder()
        {
            ucTileChart = new InstrumentTile();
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
            Child = null;
        }

        private void UpdateChild()
        {
            // Assigning an equal DataContext raises no change. Clearing it first makes the tile's
            // handler run, so the tile resubscribes and refills.
            if (ucTileChart.DataContext == DataContext)
            {
                ucTileChart.DataContext = null;
            }

            ucTileChart.DataContext = DataContext;

            Child = ucTileChart;
        }
    }
}
