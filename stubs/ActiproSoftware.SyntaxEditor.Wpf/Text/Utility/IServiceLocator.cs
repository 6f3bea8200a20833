// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the service registry of a language.
namespace ActiproSoftware.Text.Utility
{
    /// <summary>
    /// Holds services by their type.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Registers a service under its type (and the interfaces it implements).
        /// </summary>
        void RegisterService(object service);
    }
}
