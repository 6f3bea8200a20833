// Stand-in for LightInject.Annotation: LightInject.InjectAttribute.
namespace LightInject
{
    using System;

    /// <summary>
    /// Marks a property (or constructor parameter) that the container injects, optionally naming
    /// the registration to use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
        /// <summary>
        /// Injects the unnamed registration.
        /// </summary>
        public InjectAttribute()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Injects the registration of the given name.
        /// </summary>
        public InjectAttribute(string serviceName)
        {
            ServiceName = serviceName;
        }

        /// <summary>
        /// Gets the registration name, empty for the unnamed one.
        /// </summary>
        public string ServiceName { get; }
    }
}
