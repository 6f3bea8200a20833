using System;

namespace IxneDor.Algo
{
    /// <summary>
    /// Describes a parameter of a trading system for the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SystemPropertyAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with its description.
        /// </summary>
        public SystemPropertyAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// What the parameter does.
        /// </summary>
        public string Description { get; }
    }
}
