// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the XML language.
namespace ActiproSoftware.Text.Languages.Xml.Implementation
{
    using ActiproSoftware.Text.Implementation;

    /// <summary>
    /// The XML language.
    /// </summary>
    public class XmlSyntaxLanguage : SyntaxLanguage
    {
        /// <summary>
        /// Creates the language.
        /// </summary>
        public XmlSyntaxLanguage()
            : base("XML")
        {
        }
    }
}
