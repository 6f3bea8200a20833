// Stand-in for LightInject.Annotation: LightInject.Annotation.AnnotatedPropertyDependencySelector.
namespace LightInject.Annotation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Selects only the settable properties marked with <see cref="InjectAttribute"/>, each as a
    /// required dependency on the registration the attribute names.
    /// </summary>
    public class AnnotatedPropertyDependencySelector : IPropertyDependencySelector
    {
        private readonly IPropertySelector _propertySelector;

        /// <summary>
        /// Creates the selector over the container's property selector.
        /// </summary>
        public AnnotatedPropertyDependencySelector(IPropertySelector propertySelector)
        {
            _propertySelector = propertySelector;
        }

        /// <inheritdoc />
        public IEnumerable<PropertyDependency> Execute(Type type)
        {
            foreach (var property in _propertySelector.Execute(type))
            {
                var attribute = property.GetCustomAttribute<InjectAttribute>(true);
                if (attribute != null)
                {
                    yield return new PropertyDependency
                    {
                        Property = property,
                        ServiceName = attribute.ServiceName,
                        ServiceType = property.PropertyType,
                        IsRequired = true
                    };
                }
            }
        }
    }
}
