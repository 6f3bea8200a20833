// Stand-in for CommonServiceLocator: Microsoft.Practices.ServiceLocation.ServiceLocatorProvider.
namespace Microsoft.Practices.ServiceLocation
{
    /// <summary>
    /// Gives the current locator.
    /// </summary>
    public delegate IServiceLocator ServiceLocatorProvider();
}
