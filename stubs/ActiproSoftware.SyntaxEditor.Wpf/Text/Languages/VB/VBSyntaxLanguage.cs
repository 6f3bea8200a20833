// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the VB language.
namespace ActiproSoftware.Text.Languages.VB.Implementation
{
    using ActiproSoftware.Text.Implementation;

    /// <summary>
    /// The VB language.
    /// </summary>
    public class VBSyntaxLanguage : SyntaxLanguage
    {
        /// <summary>
        /// Creates the language.
        /// </summary>
        public VBSyntaxLanguage()
            : base("VB")
        {
        }
    }
}
