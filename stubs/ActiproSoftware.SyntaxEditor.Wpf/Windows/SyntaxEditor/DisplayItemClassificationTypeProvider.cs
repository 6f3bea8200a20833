// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the registrar of the built-in classification types.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    /// <summary>
    /// Registers the classification types that highlighting styles use. There is no highlighting
    /// here, so there is nothing to register.
    /// </summary>
    public class DisplayItemClassificationTypeProvider
    {
        /// <summary>
        /// Registers every built-in classification type.
        /// </summary>
        public void RegisterAll()
        {
        }
    }
}
