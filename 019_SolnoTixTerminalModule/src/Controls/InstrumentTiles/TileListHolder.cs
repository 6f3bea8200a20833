/*
 * Hosts one instrument tile view. On load it asks TileFactory for a view for its DataContext if it
 * has none. On unload it marks an InstrumentTile child as free and detaches it, so every later
 * load requests a view again.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels.Lists;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public class TileListHolder : Decorator
    {
        public TileListHolder()
        {
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Child == null)
            {
                Child = TileFactory.GetInstrumentTileView(DataContext);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var instrumentTile = Child as InstrumentTile;
            if (instrumentTile != null)
            {
                instrumentTile.IsFree = true;
            }
            Child = null;
        }
    }
}
