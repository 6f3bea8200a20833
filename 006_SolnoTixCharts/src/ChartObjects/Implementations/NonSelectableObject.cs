using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Non selectable object.
    /// </summary>
    public abstract class NonSelectableObject : ChartObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public override bool IsSelected
        {
            // Always reports unselected and ignores any assignment.
            get { return false; }
            set { }
        }
    }
}
