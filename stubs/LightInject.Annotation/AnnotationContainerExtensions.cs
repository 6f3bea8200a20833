// Stand-in for LightInject.Annotation: the Enable... extensions of LightInject's ServiceContainer.
namespace LightInject
{
    using LightInject.Annotation;

    /// <summary>
    /// Switches a container to attribute-driven injection.
    /// </summary>
    public static class AnnotationContainerExtensions
    {
        /// <summary>
        /// Injects only properties marked with <see cref="InjectAttribute"/>.
        /// </summary>
        public static void EnableAnnotatedPropertyInjection(this ServiceContainer serviceContainer)
        {
            serviceContainer.PropertyDependencySelector = new AnnotatedPropertyDependencySelector(new PropertySelector());
        }

        /// <summary>
        /// Resolves a constructor parameter marked with <see cref="InjectAttribute"/> from the
        /// registration it names.
        /// </summary>
        public static void EnableAnnotatedConstructorInjection(this ServiceContainer serviceContainer)
        {
            serviceContainer.ConstructorDependencySelector = new AnnotatedConstructorDependencySelector();
        }
    }
}
