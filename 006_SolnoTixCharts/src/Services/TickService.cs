/*
 * Holds the latest tick and requests a redraw whenever it is replaced, so the chart can draw it.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class TickService : ITickService
    {
        private readonly IDrawRequestor _drawRequestor;
        private ITick _tick;

        public TickService(IDrawRequestor drawRequestor)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }
            _drawRequestor = drawRequestor;
        }

        public void SetLatestTick(ITick tick)
        {
            // Null is accepted; GetLatestTick then returns null until the next tick arrives.
            _tick = tick;
            _drawRequestor.Redraw();
        }

        public ITick GetLatestTick()
        {
            return _tick;
        }
    }
}
