using System.Collections.Generic;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public partial class ExternalObjectSynchronizer
    {
        /// <summary>
        /// Places the balloons queued by <see cref="SynchronizeAll"/> once the chart's price scale is known
        /// (the chart calls this whenever its vertical scale is recomputed); afterwards new balloons are placed at once.
        /// </summary>
        public void MoveBalloonsToDefaultPosition()
        {
            if (!_isBalloonsInitializationRequired)
            {
                return;
            }

            _isBalloonsInitializationRequired = false;
            _balloonsToInitialize.ForEach(TradeObjectManipulator.MoveToDefaultPosition);
            _balloonsToInitialize.Clear();
        }

        /// <summary>
        /// Moves new balloons to their default position now, or queues them while the chart still waits
        /// for its first scale (after <see cref="SynchronizeAll"/>) or when told not to place them immediately.
        /// </summary>
        private void InitializeBalloons(IEnumerable<BalloonObject> balloons, bool initializeImmediately)
        {
            if (initializeImmediately && !_isBalloonsInitializationRequired)
            {
                foreach (var balloon in balloons)
                {
                    TradeObjectManipulator.MoveToDefaultPosition(balloon);
                }

                return;
            }

            _balloonsToInitialize.AddRange(balloons);
        }
    }
}
