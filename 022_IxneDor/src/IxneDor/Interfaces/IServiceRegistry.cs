namespace IxneDor.Interfaces
{
    /// <summary>
    /// Registers services with the dependency container.
    /// </summary>
    public interface IServiceRegistry : LightInject.IServiceRegistry
    {
    }
}
