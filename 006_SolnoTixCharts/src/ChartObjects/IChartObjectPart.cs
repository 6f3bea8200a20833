using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.ChartObjects
{
    /// <summary>
    /// One piece of a chart object, tied to its owner, with its own cursor.
    /// </summary>
    public interface IChartObjectPart
    {
        /// <summary>
        /// Object owner
        /// </summary>
        IChartObject Owner { get; }
        
        /// <summary>
        /// Defines whatever part is a body part
        /// </summary>
        bool IsBodyPart { get; }

        /// <summary>
        /// Part cursor type
        /// </summary>
        CursorType Cursor { get; }
    }
}
