using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Represents manipulator with chart's balloons
    /// </summary>
    public interface ITradeObjectManipulator
    {
        /// <summary>
        /// Updates all balloons on the chart
        /// </summary>
        void UpdateBalloonPositions();

        /// <summary>
        /// Moves <see cref="BalloonObject">balloon</see> to the default position
        /// </summary>
        /// <param name="balloon"></param>
        void MoveToDefaultPosition(BalloonObject balloon);

        /// <summary>
        /// Moves the balloon to the nearest posibble position
        /// </summary>
        void SeparateLabels();
    }
}
