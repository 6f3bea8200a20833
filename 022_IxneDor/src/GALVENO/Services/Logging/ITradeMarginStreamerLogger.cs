namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the TradeMarginStreamer classes.
    /// </summary>
    public interface ITradeMarginStreamerLogger : INamedLogger
    {
    }
}
