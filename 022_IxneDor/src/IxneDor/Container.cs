using IxneDor.Interfaces;
using LightInject;

namespace IxneDor
{
    /// <summary>
    /// The dependency container, on LightInject.
    /// </summary>
    public class Container : ServiceContainer, IContainer
    {
    }
}
