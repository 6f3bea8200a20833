// Stand-in for LightInject.Annotation: LightInject.Annotation.AnnotatedConstructorDependencySelector.
namespace LightInject.Annotation
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Selects every constructor parameter as a dependency, on the registration that an
    /// <see cref="InjectAttribute"/> on the parameter names.
    /// </summary>
    public class AnnotatedConstructorDependencySelector : ConstructorDependencySelector
    {
        /// <inheritdoc />
        public override IEnumerable<ConstructorDependency> Execute(ConstructorInfo constructor)
        {
            foreach (var dependency in base.Execute(constructor))
            {
                var attribute = dependency.Parameter.GetCustomAttribute<InjectAttribute>(true);
                if (attribute != null)
                {
                    dependency.ServiceName = attribute.ServiceName;
                }

                yield return dependency;
            }
        }
    }
}
