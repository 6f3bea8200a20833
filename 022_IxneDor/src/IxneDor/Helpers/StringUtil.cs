namespace IxneDor.Helpers
{
    /// <summary>
    /// String constants.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// The character that stands for "no character".
        /// </summary>
        public const char EmptyChar = '\0';
    }
}
