using System;

namespace IxneDor
{
    /// <summary>
    /// Asks the container for the registration of the given implementation type for the parameter,
    /// among several registered for one service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class InjectTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with the implementation type wanted.
        /// </summary>
        public InjectTypeAttribute(Type type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Gets the implementation type wanted.
        /// </summary>
        public Type Type { get; }
    }
}
