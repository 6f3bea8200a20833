using System;

namespace IxneDor.Comparer
{
    /// <summary>
    /// Leaves the property out when two objects are compared by <see cref="Configuration"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoreCompareAttribute : Attribute
    {
    }
}
