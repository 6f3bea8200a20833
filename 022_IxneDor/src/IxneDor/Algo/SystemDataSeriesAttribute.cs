using System;

namespace IxneDor.Algo
{
    /// <summary>
    /// Describes a data series that a trading system shows as part of itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SystemDataSeriesAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with its description.
        /// </summary>
        public SystemDataSeriesAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// What the series shows.
        /// </summary>
        public string Description { get; }
    }
}
