namespace IxneDor.Algo
{
    /// <summary>
    /// Names of the sounds an alert can play, as AlertAttribute takes them.
    /// </summary>
    public static class AlertTone
    {
        /// <summary>
        /// The general alert sound, AlertAttribute's default.
        /// </summary>
        public const string Others = "others";
    }
}
