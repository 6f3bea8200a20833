using System;

namespace IxneDor
{
    /// <summary>
    /// A closed range of values from <see cref="Min"/> to <see cref="Max"/>.
    /// </summary>
    public class Range<T>
        where T : IComparable<T>
    {
        /// <summary>
        /// Initializes the range; the minimum must not be greater than the maximum.
        /// </summary>
        /// <exception cref="ArgumentException">The minimum is greater than the maximum.</exception>
        public Range(T min, T max)
        {
            if (min.CompareTo(max) > 0)
            {
                throw new ArgumentException("The minimum of a range must not be greater than its maximum.", nameof(min));
            }

            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Gets the least value.
        /// </summary>
        public T Min { get; }

        /// <summary>
        /// Gets the greatest value.
        /// </summary>
        public T Max { get; }

        /// <summary>
        /// Returns the range between the two values, in whichever order they come.
        /// </summary>
        public static Range<T> Create(T first, T second)
        {
            return first.CompareTo(second) <= 0 ? new Range<T>(first, second) : new Range<T>(second, first);
        }

        /// <summary>
        /// Returns whether the value lies in the range, ends included.
        /// </summary>
        public bool IsInRange(T value)
        {
            return this.Min.CompareTo(value) <= 0 && value.CompareTo(this.Max) <= 0;
        }
    }
}
