namespace GALVENO.Services.Logging
{
    /// <summary>
    /// Logged when the streaming starts; log filters begin their per-session work on it.
    /// </summary>
    public sealed class InitializeMarker
    {
        /// <inheritdoc/>
        public override string ToString()
        {
            return "InitializeMarker";
        }
    }
}
