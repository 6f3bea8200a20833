namespace GALVENO.Services.Logging
{
    /// <summary>
    /// Logged when the streaming stops; log filters end their per-session work on it.
    /// </summary>
    public sealed class FinishMarker
    {
        /// <inheritdoc/>
        public override string ToString()
        {
            return "FinishMarker";
        }
    }
}
