using LightInject;

namespace IxneDor.Interfaces
{
    /// <summary>
    /// The dependency container of the application: registers and resolves services.
    /// </summary>
    public interface IContainer : IServiceRegistry, IServiceContainer
    {
    }
}
