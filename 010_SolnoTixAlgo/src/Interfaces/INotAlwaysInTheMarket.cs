namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// This interface is used for decreasing amount of transactions
    /// </summary>
    public interface INotAlwaysInTheMarket
    {
        /// <summary>
        /// Exit position for long
        /// </summary>
        ITriggerDataSeries LongExitSignal { get; }

        /// <summary>
        /// Exit position for short
        /// </summary>
        ITriggerDataSeries ShortExitSignal { get; }
    }
}
