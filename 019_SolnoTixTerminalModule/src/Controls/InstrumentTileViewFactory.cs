/*
 * Keeps the same weak-reference pool as InstrumentTileViewDrawingVisualFactory, but for
 * InstrumentTileView. The first live tile with IsFree set is reused; otherwise a new one is
 * created and registered. Dead references are pruned after the scan, and no price reset runs
 * before the DataContext is assigned.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.TerminalModule.Controls
{
    public static class InstrumentTileViewFactory
    {
        private static List<System.WeakReference> _cachedTiles = new List<System.WeakReference>();

        public static InstrumentTileView GetInstrumentTileView(object dataContext)
        {
            InstrumentTileView control = null;

            var isNeedClear = false;
            foreach (var cachedTile in _cachedTiles)
            {
                control = cachedTile.Target as InstrumentTileView;
                if (control == null)
                {
                    isNeedClear = true; // удалить уже по освобождению памяти.
                }
                else if (control.IsFree)
                {
                    control.IsFree = false;
                    break;
                }

                // Only a break leaves control set. Every other pass clears it, so a dead or busy
                // tile is never returned.
                control = null;
            }

            if (isNeedClear)
            {
                _cachedTiles = _cachedTiles.Where(x => x.Target != null).ToList();
            }

            if (control == null)
            {
                control = new InstrumentTileView();
                _cachedTiles.Add(new System.WeakReference(control));
            }

            // reset datacontext or drawing visual StackOverflow error
            if (control.DataContext == dataContext)
            {
                // An equal DataContext would raise no change, so clearing it first makes a reused
                // tile resubscribe and refill.
                control.DataContext = null;
            }

            control.DataContext = dataContext;
            control.IsFree = false;
            return control;
        }
    }
}
