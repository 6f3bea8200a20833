using System;

namespace IxneDor.Comparer
{
    /// <summary>
    /// Marks a collection property whose items are matched by the named key property (not by
    /// position) when two objects are compared by <see cref="Configuration"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CompareKeyAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with the name of the items' key property.
        /// </summary>
        public CompareKeyAttribute(string keyPropertyName)
        {
            this.KeyPropertyName = keyPropertyName;
        }

        /// <summary>
        /// Gets the name of the items' key property.
        /// </summary>
        public string KeyPropertyName { get; }
    }
}
