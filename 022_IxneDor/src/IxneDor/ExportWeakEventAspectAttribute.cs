using System;

namespace IxneDor
{
    /// <summary>
    /// Names the aspect that bridges the events of the marked class through weak references, so
    /// subscribers do not keep instances of the class alive.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ExportWeakEventAspectAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with the aspect type.
        /// </summary>
        public ExportWeakEventAspectAttribute(Type aspectType)
        {
            this.AspectType = aspectType;
        }

        /// <summary>
        /// Gets the type of the aspect.
        /// </summary>
        public Type AspectType { get; }
    }
}
