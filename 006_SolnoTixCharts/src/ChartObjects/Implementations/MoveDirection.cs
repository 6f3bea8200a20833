namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Frame move direction
    /// </summary>
    public enum MoveDirection
    {
        /// <summary>
        /// Direction within the frame collection's order.
        /// </summary>
        Up,
        Down
    }
}
