using System;

namespace IxneDor.Annotation
{
    /// <summary>
    /// Marks a service class of which the application keeps one shared instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SingletonAttribute : Attribute
    {
    }
}
