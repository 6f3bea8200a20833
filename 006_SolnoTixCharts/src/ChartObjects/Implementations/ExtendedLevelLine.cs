
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents chart line with visibility and value.
    /// </summary>
    public class ExtendedLevelLine : LevelLine
    {
        /// <summary>
        /// Gets or sets a value indicating whether chart line is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if line should be displayed; otherwise, <c>false</c>.
        /// </value>
        public bool? Visibility { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double? Value { get; set; }

        /// <summary>
        /// A set value or visibility means the line differs from its template.
        /// </summary>
        public override bool HasCustomProperties
        {
            get { return Value.HasValue || Visibility.HasValue || base.HasCustomProperties; }
        }
    }
}
