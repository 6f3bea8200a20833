namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents an enumeration of the label alignments
    /// </summary>
    public enum LabelAlignment
    {
        /// <summary>
        /// Aligns a lables on the left.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Aligns a labels on the right.
        /// </summary>
        Right = 1
    }
}
