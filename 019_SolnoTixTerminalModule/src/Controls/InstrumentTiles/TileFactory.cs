/*
 * Hands out InstrumentTile instances, reusing any live cached tile flagged IsFree before creating
 * a new one. Tiles are held by weak references, so unused ones can be collected, and dead
 * references are pruned on each request. Each returned tile has its price buttons reset, gets the
 * given data context and is marked not free.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public static class TileFactory
    {
        private static List<System.WeakReference> _cachedTiles = new List<System.WeakReference>();

        public static InstrumentTile GetInstrumentTileView(object dataContext)
        {
            InstrumentTile free = null;
            var hasDead = false;
            // If no free tile is found, free ends up null: a dead entry sets it to null, and so
            // does a live tile that is in use.
            foreach (var weakFree in _cachedTiles)
            {
                free = weakFree.Target as InstrumentTile;
                if (free == null)
                {
                    hasDead = true;
                    continue;
                }

                if (!free.IsFree)
                {
                    free = null;
                    continue;
                }

                free.IsFree = false;
                break;
            }

            if (hasDead)
            {
                // Pruning runs after the loop, because changing the list during the foreach would
                // throw.
                _cachedTiles = _cachedTiles.Where(x => x.Target != null).ToList();
            }

            if (free == null)
            {
                free = new InstrumentTile();
                _cachedTiles.Add(new System.WeakReference(free));
            }

            free.ResetPriceButtons();
            // Clearing first forces the tile's DataContextChanged handler to run even when it gets
            // the same object again.
            if (free.DataContext == dataContext)
            {
                free.DataContext = null;
            }
            free.DataContext = dataContext;
            free.IsFree = false;

            return free;
        }
    }
}
