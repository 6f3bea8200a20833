using System;

namespace SolnoTix.Charts.Events.Arguments
{
    /// <summary>
    /// Used when cursor position of the frame changed.
    /// </summary>
    public class CursorPositionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Value.
        /// </summary>
        public decimal Value { get; }

        /// <summary>
        /// Crosshair index.
        /// </summary>
        public int BarIndex { get; }

        /// <summary>
        /// Creates an instance of <see cref="CursorPositionChangedEventArgs"/>
        /// </summary>
        public CursorPositionChangedEventArgs(decimal value, int barIndex)
        {
            // No range check is made; callers decide what the value and bar index mean for the
            // frame.
            Value = value;
            BarIndex = barIndex;
        }
    }
}
