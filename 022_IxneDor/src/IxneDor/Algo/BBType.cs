namespace IxneDor.Algo
{
    /// <summary>
    /// Which Bollinger band BBands returns; the values are the mode numbers BBands takes.
    /// </summary>
    public enum BBType
    {
        /// <summary>
        /// The average plus the deviations.
        /// </summary>
        UpperBand = 0,

        /// <summary>
        /// The average minus the deviations.
        /// </summary>
        LowerBand = 1
    }
}
