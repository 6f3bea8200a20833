/*
 * On Loaded, takes a pooled tile from InstrumentTileViewDrawingVisualFactory for the current
 * DataContext; on Unloaded, returns it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls
{
    public class InstrumentTileViewDrawingVisualWrapper : Decorator
    {
        public InstrumentTileViewDrawingVisualWrapper()
        {
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Child = InstrumentTileViewDrawingVisualFactory.GetInstrumentTileView(DataContext);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var view = Child as InstrumentTileViewDrawingVisual;
            if (view != null)
            {
                // Marking the tile free and detaching it lets the factory give it to another
                // wrapper, which cannot parent it while it is still this wrapper's child.
                view.IsFree = true;
            }

            Child = null;
        }
    }
}
