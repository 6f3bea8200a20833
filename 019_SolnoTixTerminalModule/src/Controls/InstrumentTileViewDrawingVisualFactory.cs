/*
 * Pools InstrumentTileViewDrawingVisual instances through weak references so that a tile one
 * wrapper has released can be given to another. GetInstrumentTileView reuses the first live tile
 * marked IsFree, or creates and registers a new one. It then resets that tile's price buttons and
 * assigns the data context.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.TerminalModule.Controls
{
    public static class InstrumentTileViewDrawingVisualFactory
    {
        /// <summary>
        /// Weak references let tiles that nothing else holds be garbage collected. Dead entries are
        /// removed during a later request.
        /// </summary>
        private static List<System.WeakReference> _cachedTiles = new List<System.WeakReference>();

        public static InstrumentTileViewDrawingVisual GetInstrumentTileView(object dataContext)
        {
            InstrumentTileViewDrawingVisual control = null;

            var isNeedClear = false;
            foreach (var cachedTile in _cachedTiles)
            {
                control = cachedTile.Target as InstrumentTileViewDrawingVisual;
                if (control == null)
                {
                    isNeedClear = true; // удалить уже по освобождению памяти.
                }
                else if (control.IsFree)
                {
                    control.IsFree = false;
                    break;
                }

                // Because of this line, control is non-null after the loop only when the break
                // found a free tile.
                control = null;
            }

            if (isNeedClear)
            {
                // Pruning runs after the loop because a List cannot be changed while foreach
                // enumerates it.
                _cachedTiles = _cachedTiles.Where(x => x.Target != null).ToList();
            }


            if (control == null)
            {
                control = new InstrumentTileViewDrawingVisual();
                _cachedTiles.Add(new System.WeakReference(control));
            }

            control.ResetPriceButtons();

            // reset datacontext or drawing visual StackOverflow error
            if (control.DataContext == dataContext)
            {
                // For a tile reused with the same object, an equal value would raise no change, so
                // clearing first makes the tile resubscribe and refill.
                control.DataContext = null;
            }

            control.DataContext = dataContext;
            control.IsFree = false;
            return control;
        }
    }
}
