namespace IxneDor.DateTimeManagement
{
    using System;

    /// <summary>
    /// A span of time from <see cref="From"/> to <see cref="To"/>, both ends included.
    /// </summary>
    public struct DateRange
    {
        /// <summary>
        /// The range that stands for "no limit" (e.g. the whole history).
        /// </summary>
        public static readonly DateRange Empty = default(DateRange);

        /// <summary>
        /// Creates the range from one time to another.
        /// </summary>
        public DateRange(DateTime from, DateTime to)
        {
            this.From = from;
            this.To = to;
        }

        /// <summary>
        /// Start of the range.
        /// </summary>
        public DateTime From { get; }

        /// <summary>
        /// End of the range.
        /// </summary>
        public DateTime To { get; }

        /// <summary>
        /// True for <see cref="Empty"/>.
        /// </summary>
        public bool IsEmpty => this.From == default(DateTime) && this.To == default(DateTime);

        /// <summary>
        /// True when the time lies within the range, ends included. The empty range holds every time.
        /// </summary>
        public bool IsInRange(DateTime value)
        {
            return this.IsEmpty || (value >= this.From && value <= this.To);
        }

        /// <summary>
        /// The same range with both ends converted to UTC; the empty range stays empty.
        /// </summary>
        public DateRange ToUniversalTime()
        {
            return this.IsEmpty ? Empty : new DateRange(this.From.ToUniversalTime(), this.To.ToUniversalTime());
        }
    }
}
