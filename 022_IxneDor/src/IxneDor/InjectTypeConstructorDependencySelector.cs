using System.Collections.Generic;
using System.Reflection;
using LightInject;

namespace IxneDor
{
    /// <summary>
    /// Resolves a constructor parameter marked with <see cref="InjectTypeAttribute"/> from the
    /// registration named by the implementation type's full name (as
    /// <see cref="Helpers.ContainerHelper.RegisterNamed{TService, TImplementation}"/> names it); the
    /// other parameters are selected as the given selector selects them.
    /// </summary>
    public class InjectTypeConstructorDependencySelector : IConstructorDependencySelector
    {
        private readonly IConstructorDependencySelector _selector;

        /// <summary>
        /// Creates the selector over the container's current constructor dependency selector.
        /// </summary>
        public InjectTypeConstructorDependencySelector(IConstructorDependencySelector selector)
        {
            _selector = selector;
        }

        /// <inheritdoc />
        public IEnumerable<ConstructorDependency> Execute(ConstructorInfo constructor)
        {
            foreach (var dependency in _selector.Execute(constructor))
            {
                var attribute = dependency.Parameter.GetCustomAttribute<InjectTypeAttribute>(true);
                if (attribute != null)
                {
                    dependency.ServiceName = attribute.Type.FullName;
                }

                yield return dependency;
            }
        }
    }
}
