using System;

namespace IxneDor
{
    /// <summary>
    /// Two integers, compared by value (usable as a dictionary key).
    /// </summary>
    public struct IntPair : IEquatable<IntPair>
    {
        /// <summary>
        /// Initializes the pair.
        /// </summary>
        public IntPair(int first, int second)
        {
            this.First = first;
            this.Second = second;
        }

        /// <summary>
        /// Gets the first integer.
        /// </summary>
        public int First { get; }

        /// <summary>
        /// Gets the second integer.
        /// </summary>
        public int Second { get; }

        /// <inheritdoc />
        public bool Equals(IntPair other)
        {
            return this.First == other.First && this.Second == other.Second;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return obj is IntPair other && this.Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (this.First * 397) ^ this.Second;
        }
    }
}
