/*
 * Records which chart object a part belongs to, whether it counts as a body part and which cursor
 * it shows; all three are set once. The shorter constructors default to not a body part and
 * CursorType.Pointer.
 */
using System;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.ChartObjects
{
    public class ChartObjectPart : IChartObjectPart
    {
        public CursorType Cursor { get; private set; }

        public IChartObject Owner { get; private set; }

        public bool IsBodyPart { get; private set; }

        public ChartObjectPart(IChartObject owner)
            : this(owner, false)
        {
        }

        public ChartObjectPart(IChartObject owner, bool isSelectable)
            : this(owner, isSelectable, CursorType.Pointer)
        {
        }

        /// <summary>
        /// The isSelectable argument is stored as IsBodyPart, and a null owner throws
        /// ArgumentNullException.
        /// </summary>
        public ChartObjectPart(IChartObject owner, bool isSelectable, CursorType type)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            Owner = owner;
            IsBodyPart = isSelectable;
            Cursor = type;
        }
    }
}
